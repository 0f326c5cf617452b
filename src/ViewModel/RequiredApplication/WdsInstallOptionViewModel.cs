/*
 * Holds whether WDS should be installed and whether that choice can be changed. Both flags start
 * true. If the installed-product check reports WDS, the page logs and shows an info message and
 * turns both flags off. Unlike the other required-application pages, it does not use
 * BasicInstallOptionViewModel and leaves _stepFinished false.
 */
using _Logger;
using static MdtEnvironmentAutomation.Command.RequiredApplication.WdsServerInstallOptionCommand;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class WdsInstallOptionViewModel : WizardViewModelBase
    {
        private bool _installWds;
        public bool InstallWds
        {
            get { return _installWds; }
            set
            {
                _installWds = value;
                OnPropertyChanged("InstallWds");
            }
        }
        private bool _installWdsEnabled;
        public bool InstallWdsEnabled
        {
            get { return _installWdsEnabled; }
            set
            {
                _installWdsEnabled = value;
                OnPropertyChanged("InstallWdsEnabled");
            }
        }

        public WdsInstallOptionViewModel()
        {
            _installWds = true;
            _installWdsEnabled = true;
            NextCommand = new NextCommand(this);
            BackCommand = new BackCommand(this);
            OsInfoHelper osInfo = new OsInfoHelper();

            if (osInfo.IsApplicationInstalled("Windows Deployment Service"))
            {
                var title = MdtEnvAutomation.wds_installed_text;
                Logger.Write(LogLevel.Information, title);
                ShowInfoBar(title);
                // Goes through the setters, so both changes raise PropertyChanged, unlike the
                // field writes in DisableAllInstallOption on the other pages.
                InstallWds = false;
                InstallWdsEnabled = false;
            }
        }
    }
}
