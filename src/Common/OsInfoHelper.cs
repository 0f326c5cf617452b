/*
 * Answers questions about the local machine from three sources. It reads the registry directly:
 * the Windows version values, the uninstall entries, the WDS service key and this tool's own key.
 * It also runs PowerShell commands in 32-bit mode, through a fresh PowerShellTaskService loaded
 * with the common script, to list MDT persistent drives and SMB shares. Name pickers build a
 * candidate name and keep incrementing its number until it is unused. Registry lookups that miss
 * return null or false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Security.Cryptography;
using MdtEnvironmentAutomation.Contract.Impl;
using Microsoft.Win32;

namespace MdtEnvironmentAutomation.Common
{
    /// <summary>
    /// What this machine has: its Windows version, installed products, disks, deployment shares and
    /// SMB shares.
    /// </summary>
    public class OsInfoHelper
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string WdsServiceKey = @"SYSTEM\CurrentControlSet\Services\WDSServer";
        private const string SmbShareName = "DeploymentShare";

        public static string GetOsInstallationType()
        {
            // The value is read from the 64-bit view; a missing key or value gives null.
            return OpenLocalMachineKey(CurrentVersionKey)?.GetValue("InstallationType")?.ToString();
        }

        /// <summary>
        /// 0 when the build number can't be read.
        /// </summary>
        public static int GetOsBuildNumber()
        {
            // TryParse sets build to 0 when the value is missing or not a number, and the return
            // value is ignored.
            int.TryParse(OpenLocalMachineKey(CurrentVersionKey)?.GetValue("CurrentBuildNumber")?.ToString(), out var build);
            return build;
        }

        public static string GetFileSha1Checksum(string path)
        {
            using var stream = File.OpenRead(path);
            // The whole file is streamed through SHA-1, and Convert.ToHexString returns uppercase
            // hex with no separators.
            return Convert.ToHexString(SHA1.HashData(stream));
        }

        /// <summary>
        /// A value under this tool's key, which Common.ps1's Set-ToolKeyValue writes; null when
        /// absent.
        /// </summary>
        public static object GetToolKeyValue(string name)
        {
            // Null when the key or the value is missing; the value keeps its registry type.
            return OpenLocalMachineKey(@"SOFTWARE\Renvivan\" + CommonInfo.AssemblyName)?.GetValue(name);
        }

        /// <summary>
        /// Installed names carry editions and versions after the product name, so the display name
        /// only has to start with it.
        /// </summary>
        public bool IsApplicationInstalled(string displayName)
        {
            // Both registry views are scanned, because 32-bit installers register their uninstall
            // entries in the 32-bit view on 64-bit Windows.
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                var uninstall = OpenLocalMachineKey(UninstallKey, view);
                foreach (var name in uninstall?.GetSubKeyNames() ?? Array.Empty<string>())
                {
                    // Entries whose DisplayName is missing or not a string are skipped. For
                    // example, "Foo Kit 10.1" matches "foo kit". An empty displayName matches any
                    // entry that has a name.
                    if (uninstall.OpenSubKey(name)?.GetValue("DisplayName") is string installed
                        && installed.StartsWith(displayName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool IsWdsInstalled()
        {
            // Only the presence of the service key is checked, not whether the service runs.
            return OpenLocalMachineKey(WdsServiceKey) != null;
        }

        public bool IsLocalDiskDrive(string path)
        {
            // A relative or unrooted path returns false before any drive is queried.
            if (!Path.IsPathFullyQualified(path))
            {
                return false;
            }

            var drive = new DriveInfo(Path.GetPathRoot(path));
            // A drive that is not ready, or that is removable, network or optical, returns false.
            return drive.IsReady && drive.DriveType == DriveType.Fixed;
        }

        /// <summary>
        /// DS001, DS002, ...: the first name that no MDT persistent drive uses.
        /// </summary>
        public string GetNextDeploymentShareName()
        {
            // Drives without a Name give null entries, and those never match a candidate.
            var used = GetPersistentDrives().Select(drive => drive.Properties["Name"]?.Value?.ToString()).ToList();
            var number = 1;
            // For example, with DS001 and DS003 in use, the loop stops at DS002. The number is
            // padded to three digits, so after DS999 comes DS1000.
            while (used.Contains($"DS{number:000}"))
            {
                number++;
            }

            return $"DS{number:000}";
        }

        public IEnumerable<string> GetAllDeploymentShareLocalPath()
        {
            // The list may hold nulls for drives without a Path, and it is built at once rather
            // than lazily.
            return GetPersistentDrives().Select(drive => drive.Properties["Path"]?.Value?.ToString()).ToList();
        }

        public string GetDeploymentShareLocalPath(string dsName)
        {
            // The name comparison is exact and case-sensitive. Null is returned when no drive has
            // that name.
            return GetPersistentDrives()
                .Where(drive => drive.Properties["Name"]?.Value?.ToString() == dsName)
                .Select(drive => drive.Properties["Path"]?.Value?.ToString())
                .FirstOrDefault();
        }

        /// <summary>
        /// DeploymentShare$, then DeploymentShare1$, DeploymentShare2$, ...: the first name that no
        /// SMB share on this machine uses.
        /// </summary>
        public string GetNextSmbShareName()
        {
            var used = RunCommand("Get-SmbShare").Select(share => share.Properties["Name"]?.Value?.ToString()).ToList();
            var name = SmbShareName + "$";
            // The comparison ignores case. For example, with DeploymentShare$ and
            // deploymentshare1$ taken, the loop ends at DeploymentShare2$.
            for (var number = 1; used.Contains(name, StringComparer.OrdinalIgnoreCase); number++)
            {
                name = SmbShareName + number + "$";
            }

            return name;
        }

        private Collection<PSObject> GetPersistentDrives()
        {
            // Both commands run in one call, so the module is imported in the same session that
            // lists the drives.
            return RunCommand("Import-MdtModule; Get-MDTPersistentDrive");
        }

        private static Collection<PSObject> RunCommand(string command)
        {
            // Each call builds its own service and sets the common script on it before running
            // anything.
            var psService = new PowerShellTaskService();
            psService.SetCommonScriptPath(CommonInfo.CommonScript);
            return psService.ExecuteCommandIn32Bit(command);
        }

        private static RegistryKey OpenLocalMachineKey(string path, RegistryView view = RegistryView.Registry64)
        {
            // OpenSubKey returns null for a missing path, which is what lets the callers' null
            // checks work.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(path);
        }
    }
}
