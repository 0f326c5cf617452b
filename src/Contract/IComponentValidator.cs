/*
 * Contract for verifying component files. It checks SHA-1 hashes for one or several files,
 * signature status and thumbprint, and file version, each against expected values chosen by
 * ComponentValidation member. It also has accessors for the expected thumbprint, product name and
 * version, and a nullable certificate-and-status lookup.
 */
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using MdtEnvironmentAutomation.Common;

namespace MdtEnvironmentAutomation.Contract;

public interface IComponentValidator
{
    bool ValidateComponentSha1Hash(ComponentValidation component, string filePath);

    bool ValidateMultipleComponentSha1Hash(ComponentValidation component, string[] filePath);

    bool ValidateDigitalSignatureStatus(string filePath);

    bool ValidateDigitalSignatureThumbprint(ComponentValidation component, string filePath);

    (X509Certificate2 Certificate, SignatureStatus Status)? GetDigitalSignatureInfo(string filePath);

    bool ValidateComponentVersionInfo(ComponentValidation component, string filePath);

    string GetComponentSignatureThumbprint(ComponentValidation component);

    string GetComponentTargetProductName(ComponentValidation component);

    string GetComponentTargetVersion(ComponentValidation component);
}
