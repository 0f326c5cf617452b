using MdtEnvironmentAutomation.Common;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using _Logger;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class ComponentValidator : IComponentValidator
    {
        private readonly IPowerShellTaskService _powerShellTaskService;
        private readonly XmlDocument _whitelistDocument = new XmlDocument();

        public ComponentValidator()
        {
            // The whitelist is an embedded resource parsed once per instance. LoadXml throws if
            // the resource is not well-formed XML.
            _whitelistDocument.LoadXml(ResourceHelper.ReadContentFromResource("MdtEnvironmentAutomation.TaskTemplate.ComponentWhitelist.xml"));
            _powerShellTaskService = new PowerShellTaskService();
        }

        public ComponentValidator(IPowerShellTaskService powerShellTaskService)
        {
            _whitelistDocument.LoadXml(ResourceHelper.ReadContentFromResource("MdtEnvironmentAutomation.TaskTemplate.ComponentWhitelist.xml"));
            _powerShellTaskService = powerShellTaskService;
        }


        public bool ValidateComponentSha1Hash(ComponentValidation component, string filePath)
        {
            var checksum = OsInfoHelper.GetFileSha1Checksum(filePath);

            // The enum value's name is used as the element name under /whitelist. A component may
            // list several accepted hashes.
            var xmlNodeList = _whitelistDocument.SelectNodes($"/whitelist/{component}/hash");
            if (xmlNodeList == null)
            {
                return false;
            }

            // Comparison is ordinal, so the stored hash must use the same letter case that
            // GetFileSha1Checksum produces.
            return xmlNodeList
                .Cast<XmlNode>()
                .ToList()
                .Exists(node => checksum.Equals(node.InnerText));
        }

        public bool ValidateMultipleComponentSha1Hash(ComponentValidation component, string[] filePaths)
        {
            try
            {
                // This result is only checked for null. The per-file lookups below do not use it.
                var xmlNodeList = _whitelistDocument.SelectNodes($"/whitelist/{component}/release");
                if (xmlNodeList == null)
                {
                    return false;
                }

                XmlNode lastParentNode = null;
                foreach (var filePath in filePaths)
                {
                    var checksum = OsInfoHelper.GetFileSha1Checksum(filePath);
                    // Only an element under this component whose text contains the checksum
                    // counts as a match.
                    var currentNode = _whitelistDocument.SelectSingleNode($"/whitelist/{component}//*[text()[contains(.,'{checksum}')]]");

                    if (currentNode == null)
                    {
                        return false;
                    }

                    // The first matched file fixes the parent element. Every later file must sit
                    // under that same parent, so all files have to come from one whitelist group.
                    if(lastParentNode == null)
                    {
                        lastParentNode = currentNode.ParentNode;
                    }
                    else if(lastParentNode != currentNode.ParentNode)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Write(LogLevel.Error, e);
                return false;
            }
        }

        /// <summary>
        /// Validate digital signature status
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>True if signature is valid, only valid signature will be treated as valid</returns>
        /// <see href="https://docs.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data#routing-and-dwuichoice-behavior-with-different-uichoices-and-fdwrevocationchecks"/>
        /// <see href="https://docs.microsoft.com/en-us/powershell/module/microsoft.powershell.security/get-authenticodesignature?view=powershell-5.1"/>
        public bool ValidateDigitalSignatureStatus(string filePath)
        {
            var expectedSignStatus = (int)SignatureStatus.Valid;
            var signInfo = GetDigitalSignatureInfo(filePath);
            // A null result becomes a null int?, which never equals Valid, so an unsigned or
            // unreadable file is rejected.
            var currentSignStatus = (int?)signInfo?.Item2;
            return expectedSignStatus == currentSignStatus;
        }

        /// <summary>
        /// Validate file signature thumbprint
        /// </summary>
        /// <param name="component">Unit needs to verify</param>
        /// <param name="filePath">File path</param>
        /// <returns>True if signature is vaild</returns>
        public bool ValidateDigitalSignatureThumbprint(ComponentValidation component, string filePath)
        {
            var expectedComponentThumbprint = GetComponentSignatureThumbprint(component);
            var signInfo = GetDigitalSignatureInfo(filePath);
            var currentComponentThumbprint = signInfo?.Item1?.Thumbprint;
            // A component with no signatureThumbprint element in the whitelist always fails this
            // check.
            if (expectedComponentThumbprint == null || currentComponentThumbprint == null)
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive, so the whitelist thumbprint must match
            // the case that X509Certificate2.Thumbprint returns.
            return expectedComponentThumbprint.Equals(currentComponentThumbprint);
        }

        /// <summary>
        /// Get file signature thumbprint information
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>Signer certificate and authenticode signature status, but null if signature has no signer certificate, check will fail by returning null</returns>
        public (X509Certificate2, SignatureStatus)? GetDigitalSignatureInfo(string filePath)
        {
            // Throws instead of returning null, so both signature validators pass this exception
            // on to their callers.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                throw new ArgumentException("Tested file is invalid");
            }

            //get-authenticodesingnature will cause UI process being restarted if current process is 64-bit, so we need to execute it in 32-bit process
            Collection<PSObject> results = _powerShellTaskService.ExecuteCommandIn32Bit($"Get-AuthenticodeSignature -LiteralPath '{EscapeSingleQuoted(filePath)}'");
            // Runs in a 32-bit session because Get-AuthenticodeSignature restarts the UI process
            // when run from a 64-bit process. The path is quoted with EscapeSingleQuoted to keep
            // it one argument.
            var signerCertificate = results?[0]?.Properties["SignerCertificate"];
            var status = results?[0]?.Properties["Status"];
            // A file with no signer certificate has a null SignerCertificate property, and callers
            // treat the null result as a failed check.
            if (signerCertificate == null || status == null)
            {
                return null;
            }

            return ((X509Certificate2)signerCertificate.Value, (SignatureStatus)status.Value);
        }

        /// <summary>
        /// Validate component version info
        /// </summary>
        /// <param name="component">Unit needs to verify</param>
        /// <param name="filePath">File path</param>
        /// <returns>True is version info is valid</returns>
        public bool ValidateComponentVersionInfo(ComponentValidation component, string filePath)
        {
            var vi = FileVersionInfo.GetVersionInfo(filePath);
            // A file without version resources has an empty ProductVersion and is rejected before
            // any parsing.
            if (string.IsNullOrEmpty(vi.ProductVersion))
            {
                return false;
            }

            var expectedVersion = GetComponentTargetVersion(component);
            var expectedProductName = GetComponentTargetProductName(component);
            if (string.IsNullOrEmpty(expectedVersion) || string.IsNullOrEmpty(expectedProductName))
            {
                return false;
            }

            // The whitelist gives a minimum, so newer builds also pass, for example 6.3.8456.1000
            // >= 6.3.8450.1000. Version.Parse throws if either string is not a dotted numeric
            // version. The product name must match exactly, including case.
            return Version.Parse(vi.ProductVersion) >= Version.Parse(expectedVersion)
                && expectedProductName.Equals(vi.ProductName);
        }

        /// <summary>
        /// Get component signature thumbprint
        /// </summary>
        /// <param name="component">Unit needs to get signature thumbprint</param>
        /// <returns>File signature thumbprint</returns>
        public string GetComponentSignatureThumbprint(ComponentValidation component)
        {
            return _whitelistDocument.SelectSingleNode($"/whitelist/{component}/signatureThumbprint")?.InnerText;
        }

        /// <summary>
        /// Get target product name for the specific component
        /// </summary>
        /// <param name="component">Unit needs to get product name</param>
        /// <returns>Product name</returns>
        public string GetComponentTargetProductName(ComponentValidation component)
        {
            return _whitelistDocument.SelectSingleNode($"/whitelist/{component}/productName")?.InnerText;
        }

        /// <summary>
        /// Get target version for the specific component
        /// </summary>
        /// <param name="component">Unit needs to get version</param>
        /// <returns>Version</returns>
        public string GetComponentTargetVersion(ComponentValidation component)
        {
            return _whitelistDocument.SelectSingleNode($"/whitelist/{component}/minVersion")?.InnerText;
        }

        /// <summary>
        /// Doubles every single-quote character so the path stays one literal inside a PowerShell
        /// single-quoted string. PowerShell also treats the typographic quotes U+2018 to U+201B as
        /// quote marks, so they are doubled too. For example, C:\O'Neil\a.exe becomes
        /// C:\O''Neil\a.exe.
        /// </summary>
        private static string EscapeSingleQuoted(string value)
        {
            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B')
                {
                    builder.Append(c);
                }
                builder.Append(c);
            }
            return builder.ToString();
        }
    }
}
