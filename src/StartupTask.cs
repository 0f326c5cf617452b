/*
 * Entry point that gates start-up and then launches the WPF application. The order is: reject the
 * machine unless it reports a "Server" installation at build 17763 or later and a profile folder
 * name under 26 characters; show the licence window if no stored acceptance exists; then load the
 * bundled libraries and hook assembly resolution before App.Main runs. A failed check or a
 * declined licence ends Main without starting the application. The Eula window is constructed
 * before the checks run, so it exists even when the checks fail.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.View;

namespace MdtEnvironmentAutomation
{
    public class StartupTask
    {
        private const int MinimumServerBuildNumber = 17763;
        private const int MaxUserProfileNameLength = 26;

        [STAThread]
        public static void Main(string[] args)
        {
            var eula = new Eula();
            if (!CheckOsCondition())
                return;

            if (eula.GetAcceptance())
            {
                LoadDlls();
                App.Main();
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Returning null when the requested name was never loaded lets the runtime carry on
            // with its own failure handling.
            return EmbeddedAssembly.Get(args.Name);
        }

        private static void LoadDlls()
        {
            EmbeddedAssembly.Load("INIFileParser.dll");
            EmbeddedAssembly.Load("Microsoft.WindowsAPICodePack.dll");
            EmbeddedAssembly.Load("Microsoft.WindowsAPICodePack.Shell.dll");
            EmbeddedAssembly.Load("NtApiDotNet.dll");
            EmbeddedAssembly.Load("NtObjectManager.dll");
            // The handler is attached only after all five libraries are in the dictionary, so
            // every lookup from here on can find them.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static bool CheckOsCondition()
        {
            // The installation type must equal "Server" exactly; for example, build 17762 is
            // refused and 17763 is accepted.
            if (OsInfoHelper.GetOsInstallationType() != "Server" || OsInfoHelper.GetOsBuildNumber() < MinimumServerBuildNumber)
            {
                MessageBox.Show(Properties.MdtEnvAutomation.startup_err_1, AppDomain.CurrentDomain.FriendlyName, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            var userName = Path.GetFileName(Environment.GetEnvironmentVariable("USERPROFILE"));
            // A folder name of 26 characters is refused and 25 is accepted; if USERPROFILE is
            // unset, userName is null, the lifted comparison is false, and the check passes.
            if (userName?.Length >= MaxUserProfileNameLength)
            {
                MessageBox.Show(string.Format(Properties.MdtEnvAutomation.startup_err_2, userName, userName.Length), AppDomain.CurrentDomain.FriendlyName, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            return true;
        }
    }
}
