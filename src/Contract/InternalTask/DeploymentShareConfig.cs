/*
 * Configures an MDT deployment share and its task sequence from one string dictionary of wizard
 * settings, with each public method doing one step that the caller sequences. Each INI and XML
 * edit loads, changes and saves its target file on every call, so repeated calls add to what
 * earlier calls wrote. Driver staging copies driver store folders and embedded zip archives into
 * %TEMP%\vmDrivers. Plugin setup extracts a zip to %TEMP%\mdt, copies its binaries into the MDT
 * install folder and copies its template into the share as ts.xml, and UpdateTsXml then edits that
 * ts.xml, so it belongs after SetupMdtPlugin. Dictionary lookups use the indexer, so a missing key
 * throws KeyNotFoundException.
 */
using MdtEnvironmentAutomation.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Xml;
using IniParser;
using IniParser.Model;
using NtApiDotNet;
using NtObjectManager;
using MdtEnvironmentAutomation.Contract.Impl;
using SearchOption = System.IO.SearchOption;

namespace MdtEnvironmentAutomation.Contract.InternalTask
{
    public class DeploymentShareConfig
    {
        private ViewModel.DeploymentShareInitialization.WizardViewModel _viewModel;
        /// <summary>
        /// Wizard settings keyed by name, such as DsName, DsPath, TsId and installer paths; this
        /// class only reads them.
        /// </summary>
        private readonly Dictionary<string, string> _dictionary;
        /// <summary>
        /// Staging folder for VM drivers, %TEMP%\vmDrivers; CopyFiles creates it when it is absent.
        /// </summary>
        private readonly string _sysTempFolder = Path.Combine(Path.GetTempPath(), "vmDrivers");
        /// <summary>
        /// Cache for GetDeploymentShareLocalPath; it is null until the first call.
        /// </summary>
        private string _deploymentShareLocalPath;
        private readonly OsInfoHelper _osInfo;
        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentShareConfig"/> class.
        /// </summary>
        public DeploymentShareConfig(Dictionary<string, string> dictionary)
        {
            _dictionary = dictionary;
            _osInfo = new OsInfoHelper();
        }


        /// <summary>
        /// A null or empty result is not cached, so the lookup runs again on the next call.
        /// </summary>
        private string GetDeploymentShareLocalPath()
        {
            // Resolved once per instance from this task's DsName.
            if (string.IsNullOrEmpty(_deploymentShareLocalPath))
                return _deploymentShareLocalPath = _osInfo.GetDeploymentShareLocalPath(_dictionary["DsName"]);
            return _deploymentShareLocalPath;
        }

        /// <summary>
        /// update <MDT DEPLOYMENT SHARE PATH>\Control\Settings.xml
        /// </summary>
        public void UpdateSettingsXml()
        {
            // Settings.xml sits under the locally resolved share path, not under DsPath. Each
            // UpdateNodeInnerText call loads and saves the file separately, so four writes happen:
            // x86 support goes off, x64 support goes on, and both boot images include all drivers.
            var path = Path.Combine(GetDeploymentShareLocalPath(), @"Control\Settings.xml");
            UpdateNodeInnerText(path, "SupportX86", "False");
            UpdateNodeInnerText(path, "SupportX64", "True");
            UpdateNodeInnerText(path, "Boot.x86.IncludeAllDrivers", "True");
            UpdateNodeInnerText(path, "Boot.x64.IncludeAllDrivers", "True");
        }

        /// <summary>
        /// update <MDT DEPLOYMENT SHARE PATH>\Control\Bootstrap.ini
        /// </summary>
        public void UpdateBootstrapIni()
        {
            // All five keys go to the [Default] section. KeyboardLocale takes the current culture
            // name, for example "en-US", and the user, password and domain come straight from the
            // wizard dictionary.
            var attriDictionary = new Dictionary<string, string>
            {
                {"SkipBDDWelcome", "YES"},
                {"KeyboardLocale", System.Globalization.CultureInfo.CurrentCulture.Name},
                {"UserID", _dictionary["AdminName"]},
                {"UserPassword", _dictionary["AdminPassword"]},
                {"UserDomain", _dictionary["DomainName"]},
            };
            UpdateIni(Path.Combine(GetDeploymentShareLocalPath(),
                @"Control\Bootstrap.ini"), "Default", attriDictionary);
        }

        /// <summary>
        /// update <MDT DEPLOYMENT SHARE PATH>\Control\CustomSettings.ini
        /// </summary>
        public void UpdateCustomSettingsIni()
        {
            // TimeZoneName is the local zone's ID, for example "Pacific Standard Time", which is
            // English whatever the display language, so it matches the machine running this tool.
            var attriDictionary = new Dictionary<string, string>
            {
                {"OSInstall", "Y"},
                {"SkipCapture", "YES"},
                {"SkipAdminPassword", "YES"},
                {"SkipProductKey", "YES"},
                {"SkipComputerBackup", "YES"},
                {"SkipBitLocker", "YES"},
                {"SkipDomainMembership", "YES"},
                {"SkipUserData", "YES"},
                {"SkipFinalSummary", "YES"},
                {"SkipLocaleSelection", "YES"},
                {"SkipBDDWelcome", "YES"},
                {"SkipComputerName", "YES"},
                {"SkipDeploymentType", "YES"},
                {"SkipRoles", "YES"},
                {"SkipSummary", "YES"},
                {"JoinWorkgroup", "WORKGROUP"},
                {"SkipTimeZone", "Yes"},
                {"TimeZoneName", TimeZoneInfo.Local.Id},
                {"_SMSTSOrgName", "org_name"}
            };
            // Writes into [Default]; keys already in the file and not listed here keep their
            // values.
            UpdateIni(Path.Combine(GetDeploymentShareLocalPath(),
                @"Control\CustomSettings.ini"), "Default", attriDictionary);
        }

        /// <summary>
        /// update <MDT DEPLOYMENT SHARE PATH>\Control\CustomSettings.ini for Database
        /// </summary>
        public void UpdateCustomSettingsIniForDatabase()
        {
            // SQLServer in both lookup sections points at the machine running this code.
            var insName = Environment.MachineName;
            // Priority makes MDT process CSettings, then CApps, then Default; the two sections
            // written below supply the database lookups it names.
            var attriDictionary = new Dictionary<string, string>
            {
                {"Priority", "CSettings, CApps, Default"}
            };
            UpdateIni(Path.Combine(GetDeploymentShareLocalPath(),
                @"Control\CustomSettings.ini"), "Settings", attriDictionary);

            // CSettings reads ComputerSettings and matches a computer by any of the four
            // identifiers, because ParameterCondition is OR. A null SmbShareName value becomes an
            // empty SQLShare, but a missing key still throws.
            var csAttriDictionary = new Dictionary<string, string>
            {
                {"Instance", "SQLEXPRESS"},
                {"Database", "MDT"},
                {"Netlib", "DBNMPNTW"},
                {"Table", "ComputerSettings"},
                {"Parameters", "UUID, AssetTag, SerialNumber, MacAddress"},
                {"ParameterCondition", "OR"},
                {"SQLShare", _dictionary["SmbShareName"] ?? ""},
                {"SQLServer",insName},
            };
            UpdateIni(Path.Combine(GetDeploymentShareLocalPath(),
                    @"Control\CustomSettings.ini"), "CSettings",
                csAttriDictionary);

            // CApps uses the same connection values but reads ComputerApplications, ordered by
            // Sequence.
            var cappsAttriDictionary = new Dictionary<string, string>
            {
                {"Instance", "SQLEXPRESS"},
                {"Database", "MDT"},
                {"Netlib", "DBNMPNTW"},
                {"Table", "ComputerApplications"},
                {"Parameters", "UUID, AssetTag, SerialNumber, MacAddress"},
                {"ParameterCondition", "OR"},
                {"Order", "Sequence"},
                {"SQLShare", _dictionary["SmbShareName"] ?? ""},
                {"SQLServer",insName},
            };
            UpdateIni(Path.Combine(GetDeploymentShareLocalPath(),
                    @"Control\CustomSettings.ini"), "CApps",
                cappsAttriDictionary);
        }

        /// <summary>
        /// Copies the vm tools drivers.
        /// </summary>
        public void CopyVmToolsDrivers()
        {
            // These wildcard patterns match driver store folders whose names begin with the INF
            // name followed by a suffix, for example a folder name starting with "vm3d.inf".
            var vmDisplayDriverFolders = new[]
            {
                "display.inf*", "vmmouse.inf*", "vmusbmouse.inf*", "vm3d.inf*"
            };
            var sourcePath = Path.Combine(Environment.SystemDirectory,@"DriverStore\FileRepository");
            foreach (var name in vmDisplayDriverFolders)
            {
              // Only the top level of FileRepository is searched; when nothing matches, nothing is
              // copied.
              var sourceFiles =  Directory.GetDirectories(sourcePath, name, SearchOption.TopDirectoryOnly);
              // CopyDirectory puts each matched folder's contents directly into the staging
              // folder. Files from different matches therefore land side by side, and a later file
              // with the same name overwrites an earlier one.
              CopyFiles(sourceFiles, _sysTempFolder);
            }

            // The embedded driver archives are staged after the driver store copies.
            CopyMultiVersionDriver();
        }

        private void CopyMultiVersionDriver()
        {
            var zipFileArray = new[]
            {
                "pvscsi_win8", 
                "pvscsi_win10", 
                "vmxnet3_win8", 
                "vmxnet3_win10"
            };
            foreach (var fileName in zipFileArray)
            {
                // The resource name is the assembly name plus the archive name, for example
                // "<assembly>.pvscsi_win10.zip", and it is extracted into
                // %TEMP%\vmDrivers\pvscsi_win10.
                UnzipEmbeddedResourceFile(Assembly.GetExecutingAssembly().GetName().Name + "." + fileName + ".zip",
                    Path.Combine(_sysTempFolder, fileName));
            }
        }

        /// <summary>
        /// Writes the resource to unzipPath plus ".zip", next to the target folder, and then
        /// extracts it. Any exception is logged and swallowed, including files left over from an
        /// earlier run, which ExtractToDirectory refuses to overwrite. Callers get no signal of
        /// failure.
        /// </summary>
        public void UnzipEmbeddedResourceFile(string embeddedResPath, string unzipPath)
        {
            try
            {
                var tempFile = unzipPath + ".zip";
                Common.EmbeddedAssembly.CopyEmbeddedAssembly(embeddedResPath, tempFile);
                ZipFile.ExtractToDirectory(tempFile, unzipPath);
            }
            catch (Exception ex)
            {
                _Logger.Logger.Write(_Logger.LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Copies to deployment share folder.
        /// </summary>
        public void CopyHzComponentToDeploymentShareFolder()
        {
            // Installers go under DsPath, not the resolved local share path. Each lands in its own
            // folder, except the three OSOT tools, which share Omnissa\OSOT.
            var dsPath = _dictionary["DsPath"];
            CopyFile(_dictionary["VmToolsInstaller"], Path.Combine(dsPath,  @"Other Tools"));
            CopyFile(_dictionary["HzAgentInstaller"], Path.Combine(dsPath, @"Omnissa\HorizonAgent"));
            CopyFile(_dictionary["DemInstaller"], Path.Combine(dsPath,  @"Omnissa\DEM"));
            CopyFile(_dictionary["AppVolumesAgentInstaller"], Path.Combine(dsPath,  @"Omnissa\AppVolumesAgent"));
            CopyFile(_dictionary["OsotExe"], Path.Combine(dsPath,  @"Omnissa\OSOT"));
            CopyFile(_dictionary["Lgpo"], Path.Combine(dsPath, @"Omnissa\OSOT"));
            CopyFile(_dictionary["Sdelete"], Path.Combine(dsPath, @"Omnissa\OSOT"));

        }

        /// <summary>
        /// Copies the file.
        /// </summary>
        /// <param name="sourcePath">The source path.</param>
        /// <param name="destPath">The dest path.</param>
        private void CopyFile(string sourcePath, string destPath)
        {
            // An empty source means the component was not chosen, so it is skipped. The
            // destination folder is created on demand, and an existing file is overwritten.
            if (string.IsNullOrEmpty(sourcePath)) return;
            if (!Directory.Exists(destPath))
                Directory.CreateDirectory(destPath);
            File.Copy(sourcePath, Path.Combine(destPath, Path.GetFileName(sourcePath)), true);
        }

        /// <summary>
        /// Setups the mdt plugin.
        /// </summary>
        public void SetupMdtPlugin()
        {
            // Without a plugin zip, plugin setup is skipped entirely; UpdateTsXml checks the same
            // key.
            var unzipPath = _dictionary["MdtPluginZip"];
            if (string.IsNullOrEmpty(unzipPath)) return;
            var dsPath = _dictionary["DsPath"];
            var tsId = _dictionary["TsId"];
            var tempPath = Path.Combine(Path.GetTempPath(), "mdt");
            // Any folder left by an earlier run is removed first, because extracting over existing
            // files throws.
            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);
            ZipFile.ExtractToDirectory(unzipPath, tempPath);

            // If any of the six expected files is absent, the method returns quietly, copying
            // nothing into MDT or the share.
            if (!File.Exists(Path.Combine(tempPath, "Bin", "Omnissa.BDD.TaskAction.dll")) ||
            !File.Exists(Path.Combine(tempPath, "Bin", "action.horizon.xml")) ||
            !File.Exists(Path.Combine(tempPath, "Bin", "action.osot.xml")) ||
            !File.Exists(Path.Combine(tempPath, "Bin", "Microsoft.Deployment.WindowsInstaller.dll")) ||
            !File.Exists(Path.Combine(tempPath, "Bin", "Microsoft.Deployment.WindowsInstaller.Linq.dll")) ||
            !File.Exists(Path.Combine(tempPath, "Templates", "osot.xml"))) return;

            CopyPluginFileToMdtBin(tempPath, dsPath, tsId);
        }

        /// <summary>
        /// update <MDT DEPLOYMENT SHARE PATH>\Control\[TsId]\ts.xml
        /// </summary>
        public void UpdateTsXml()
        {
            // Without the plugin zip, no ts.xml template was copied, so the task sequence is left
            // alone.
            if (string.IsNullOrEmpty(_dictionary["MdtPluginZip"])) return;
            var dsPath = _dictionary["DsPath"];
            var tsId = _dictionary["TsId"];
            // Maps each plugin step type to the dictionary key that holds its installer; all three
            // OSOT steps read the same OsotExe path.
            var tsNodeTypeDict = new Dictionary<CommonInfo.TsNodeType, string>
            {
                {CommonInfo.TsNodeType.BDD_VMWARE_TOOLS, "VmToolsInstaller"},
                {CommonInfo.TsNodeType.BDD_HORIZON_AGENT, "HzAgentInstaller"},
                {CommonInfo.TsNodeType.BDD_HORIZON_DEM, "DemInstaller"},
                {CommonInfo.TsNodeType.BDD_HORIZON_AV, "AppVolumesAgentInstaller"},
                {CommonInfo.TsNodeType.BDD_OSOT_OPTIMIZE, "OsotExe"},
                {CommonInfo.TsNodeType.BDD_OSOT_GENERALIZE, "OsotExe"},
                {CommonInfo.TsNodeType.BDD_OSOT_FINALIZE, "OsotExe"},
            };

            var tsXml = new XmlDocument();
            // This is the file that CopyPluginFileToMdtBin wrote from the plugin's osot.xml
            // template.
            var tsXmlPath = Path.Combine(dsPath, @"Control", tsId, "ts.xml");
            tsXml.Load(tsXmlPath);

            ProcessComponentPath(tsXml, tsNodeTypeDict);
            // The file is saved back in place after every step has been filled in or removed.
            tsXml.Save(tsXmlPath);
        }

        /// <summary>
        /// Generates the unattend file.
        /// </summary>
        public void GenerateUnattendFile()
        {
            // FolderName is placed into the InstallFrom path, wrapped in backslashes.
            var support64 = _dictionary["FolderName"];            
            var dsPath = _dictionary["DsPath"];
            var tsId = _dictionary["TsId"];          
            var unAttendXmlPath = Path.Combine(dsPath,"Control", tsId, "Unattend.xml");
            var unAttendXml = new XmlDocument();
            using (var fileStream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("MdtEnvironmentAutomation.Resource.Unattend.xml"))
            {
                // Without the embedded template, no Unattend.xml is written.
                if (fileStream == null) return;
                unAttendXml.Load(fileStream);
                var namespaceManager = new XmlNamespaceManager(unAttendXml.NameTable);
                // Unattend elements live in this namespace, so XPath needs a prefix bound to it to
                // find them.
                namespaceManager.AddNamespace("ns", "urn:schemas-microsoft-com:unattend");
                var setLocalAdminPasswordNode = unAttendXml.SelectSingleNode("//ns:InstallFrom/ns:Path", namespaceManager);

                if (setLocalAdminPasswordNode != null)
                    setLocalAdminPasswordNode.InnerText = string.Format(setLocalAdminPasswordNode.InnerText, @"\" + support64 + @"\");
                // Overwrites any existing Unattend.xml; the Control\TsId folder must already
                // exist, or the write throws.
                File.WriteAllText(unAttendXmlPath, unAttendXml.OuterXml);
            }
        }

        /// <summary>
        /// Sets the win get alias to path.
        /// </summary>
        public void SetWinGetAliasToPath()
        {           
            try
            {
                // The alias file written below lives under this user's local app data, in
                // Microsoft\WindowsApps.
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);              

                IPowerShellTaskService psTaskService = new PowerShellTaskService();
                // The query runs in 32-bit PowerShell. An empty result means the App Installer
                // package is absent, and nothing more is done.
                var psObjCollection = psTaskService.ExecuteCommandIn32Bit(
                    "(Get-AppxPackage *DesktopAppInstaller*).InstallLocation");
                if(!psObjCollection.Any())
                {
                    _Logger.Logger.Write(_Logger.LogLevel.Information, "Exit SetWingetAliasToPath due to DesktopAppInstaller is not installed");
                    return;
                }
                using (PowerShell psCmd = PowerShell.Create())
                {
                    // New-NtFile from NtObjectManager opens the file through the native API, using
                    // the options set below.
                    psCmd.AddCommand(new CmdletInfo("New-NtFile", typeof(NewNtFileCmdlet)));
                    psCmd.AddParameter("Win32Path", SwitchParameter.Present);
                    psCmd.AddParameter("Path", localAppData + "\\Microsoft\\WindowsApps\\winget.exe");
                    // OpenReparsePoint opens the alias file itself rather than what it points to,
                    // and OpenIf creates the file when it is absent.
                    psCmd.AddParameter("Options", "OpenReparsePoint, SynchronousIoNonAlert");
                    psCmd.AddParameter("Access", "GenericWrite, Synchronize");
                    psCmd.AddParameter("Disposition", "OpenIf");

                    // Only the first returned handle is used, and it is disposed when the block
                    // ends.
                    using var file = psCmd.Invoke<NtFile>()[0];
                    // The target executable is joined from the first install location that the
                    // query returned.
                    var buffer = new ExecutionAliasReparseBuffer(
                        3,
                        "Microsoft.DesktopAppInstaller_8wekyb3d8bbwe",
                        "Microsoft.DesktopAppInstaller_8wekyb3d8bbwe!winget",
                        Path.Combine(psObjCollection[0].BaseObject.ToString(), "winget.exe"),
                        ExecutionAliasAppType.Desktop);
                    // Writing this reparse point turns the file into an app execution alias whose
                    // target is the winget.exe in that install location.
                    file.SetReparsePoint(buffer);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the caller carries on.
                _Logger.Logger.Write(_Logger.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Processes the component path.
        /// </summary>
        /// <param name="tsXml">The ts XML.</param>
        /// <param name="tsNodeTypeDict">The ts node type dictionary.</param>
        private void ProcessComponentPath(XmlDocument tsXml, Dictionary<CommonInfo.TsNodeType, string> tsNodeTypeDict)
        {
            // For each step type, a chosen installer fills in the step and an empty setting
            // removes it.
            foreach (var kvp in tsNodeTypeDict)
            {
                // A missing key throws; an empty value means the component was not selected.
                var target = _dictionary[kvp.Value];

                // Only the file name is kept, so "C:\kits\agent.exe" becomes "agent.exe". This
                // matches CopyHzComponentToDeploymentShareFolder, which copies each installer into
                // the share under its own file name.
                if (!string.IsNullOrEmpty(target))
                    UpdateTsNodeInstaller(tsXml, kvp.Key, Path.GetFileName(target));
                else
                {
                    RemoveTsNode(tsXml, kvp.Key);
                    // The OSOT helper steps for copying, cleanup and the report are removed only
                    // once, on the optimize entry, so the generalize and finalize entries do not
                    // repeat the removal.
                    if (kvp.Key != CommonInfo.TsNodeType.BDD_OSOT_OPTIMIZE) continue;
                    RemoveOsotTsNode(tsXml, "Copy OSOT to local drive");
                    RemoveOsotTsNode(tsXml, "Remove temporary OSOT");
                    RemoveOsotTsNode(tsXml, "Retrieve optimization result report to MDT server");
                }
            }
        }

        /// <summary>
        /// Updates the ts node installer file path.
        /// </summary>
        private void UpdateTsNodeInstaller(XmlDocument tsXml, CommonInfo.TsNodeType nodeType, string filePath)
        {
            string installerNode = null;
            // Each step type keeps its installer in a differently named variable.
            switch (nodeType)
            {
                case CommonInfo.TsNodeType.BDD_VMWARE_TOOLS:
                case CommonInfo.TsNodeType.BDD_HORIZON_AGENT:
                    installerNode = "ExeInstaller";
                    break;
                case CommonInfo.TsNodeType.BDD_HORIZON_DEM:
                case CommonInfo.TsNodeType.BDD_HORIZON_AV:
                    installerNode = "Installer";
                    break;
                case CommonInfo.TsNodeType.BDD_OSOT_OPTIMIZE:
                case CommonInfo.TsNodeType.BDD_OSOT_GENERALIZE:
                case CommonInfo.TsNodeType.BDD_OSOT_FINALIZE:
                    installerNode = "OsotToolFileName";
                    break;
            }

            // The enum name becomes the type attribute, for example
            // "//step[@type='BDD_HORIZON_AGENT']/defaultVarList/variable[@name='ExeInstaller']".
            // Only the first match is changed, and a missing node is ignored.
            var toolFileNode =
                tsXml.SelectSingleNode(
                    $"//step[@type='{nodeType}']/defaultVarList/variable[@name='{installerNode}']");
            if (toolFileNode != null) toolFileNode.InnerText = filePath;
        }

        /// <summary>
        /// delete ts node from Ts.XML
        /// </summary>
        private void RemoveTsNode(XmlDocument tsXml, CommonInfo.TsNodeType nodeType)
        {
            // Removes only the first step of that type; when no step matches, nothing happens.
            var node = tsXml.SelectSingleNode("//step[@type='" + nodeType + "']");
            if (node != null)
                node.ParentNode?.RemoveChild(node);
        }

        /// <summary>
        /// remove OSOT ts node
        /// </summary>
        /// <param name="tsXml"></param>
        /// <param name="stepName"></param>
        private void RemoveOsotTsNode(XmlDocument tsXml, string stepName)
        {
            // Steps are matched by their display name, and a step that is absent is simply
            // skipped.
            var node = tsXml.SelectSingleNode("//step[@name='" + stepName + "']");
            if (node != null)
                node.ParentNode?.RemoveChild(node);
        }

        /// <summary>
        /// copy the extracted MDT plugin files to MDT
        /// </summary>
        /// <param name="tempPath"></param>
        /// <param name="dsPath"></param>
        /// <param name="tsId"></param>
        private void CopyPluginFileToMdtBin(string tempPath, string dsPath, string tsId)
        {
            // Only the top-level files of the extracted Bin folder go into the MDT program Bin
            // folder, overwriting any existing copies.
            foreach (var subDirectoriesAndFile in Directory.GetFiles(Path.Combine(tempPath, "Bin")))
            {
                File.Copy(subDirectoriesAndFile, Path.Combine(_mdtBinPath, Path.GetFileName(subDirectoriesAndFile)), true);
            }

            // The task sequence folder is created if needed, and the template is copied in as its
            // ts.xml.
            var dtsFile = Path.Combine(dsPath, "Control", tsId);
            if (!Directory.Exists(dtsFile)) Directory.CreateDirectory(dtsFile);
            File.Copy(Path.Combine(tempPath, "Templates", "osot.xml") ?? "", Path.Combine(dtsFile, "ts.xml"), true);
            // The same template is also placed in the share's Templates folder.
            File.Copy(Path.Combine(tempPath, "Templates", "osot.xml") ?? "",
                Path.Combine(dsPath, "Templates", "osot.xml"), true);
            // The Omnissa folder tree is copied recursively into the share.
            CopyDirectory(Path.Combine(tempPath, "Omnissa") ?? "", Path.Combine(dsPath, "Omnissa"), true);
        }

        /// <summary>
        /// update xml node inner text
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="nodeTag"></param>
        /// <param name="innerText"></param>
        private void UpdateNodeInnerText(string xmlPath, string nodeTag, string innerText)
        {
            // Loads and saves the file on every call, setting the text of every element with that
            // name anywhere in the document.
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlPath);
            var nodes = xmlDoc.SelectNodes("//" + nodeTag);
            if (nodes == null) return;
            foreach (XmlNode node in nodes)
                node.InnerText = innerText;
            xmlDoc.Save(xmlPath);
        }

        /// <summary>
        /// Reads the whole file, then sets or overwrites each key in the given section. It writes
        /// the file back as UTF-8 without a byte order mark, so other sections and keys are kept.
        /// </summary>
        private void UpdateIni(string iniPath, string category, IEnumerable<KeyValuePair<string, string>> attriDictionary)
        {
            var parser = new FileIniDataParser();
            var data = parser.ReadFile(iniPath);
            foreach (var attri in attriDictionary)
            {
                data[category][attri.Key] = attri.Value;
            }

            var utf8NoBom = new System.Text.UTF8Encoding(false);
            parser.WriteFile(iniPath, data, utf8NoBom);
        }
        private void CopyFiles(string[] sourceFiles, string destPath)
        {
            // Creates the staging destination once, before any folder is copied.
            if (!Directory.Exists(Path.Combine(destPath)))
                Directory.CreateDirectory(Path.Combine(destPath));

            foreach (var src in sourceFiles)
            {
                CopyDirectory(src, destPath, true);
            }
        }

        /// <summary>
        /// Creates the destination before copying and overwrites files with the same name. It then
        /// recurses into the subfolders that were listed before any copying began.
        /// </summary>
        private static void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
        {
            var dir = new DirectoryInfo(sourceDir);
            var subDirs = dir.GetDirectories();
            Directory.CreateDirectory(destinationDir);
            foreach (var file in dir.GetFiles())
            {
                file.CopyTo(Path.Combine(destinationDir, file.Name), true);
            }

            if (!recursive) return;
            foreach (var subDir in subDirs)
            {
                CopyDirectory(subDir.FullName, Path.Combine(destinationDir, subDir.Name), true);
            }
        }

        /// <summary>
        /// SpecialFolder.ProgramFiles follows the process bitness, so a 32-bit process resolves the
        /// x86 Program Files folder.
        /// </summary>
        private static string _mdtBinPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Microsoft Deployment Toolkit\\Bin");
    }
}
