/*
 * Sets up the ADK page of the required-application wizard around its own
 * BasicInstallOptionViewModel, defaulting it to a local installer. If the installed-product check
 * finds the ADK, the step is marked finished and every option is disabled with Skip chosen. Only
 * NextCommand is set, so this page shows no Back button.
 */
using static MdtEnvironmentAutomation.Command.RequiredApplication.AdkInstallOptionCommand;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class AdkInstallOptionViewModel : WizardViewModelBase
    {
        private BasicInstallOptionViewModel _basicInstallOption = new BasicInstallOptionViewModel();
        #region Property
        public BasicInstallOptionViewModel BasicInstallOption
        {
            get { return _basicInstallOption; }
            set
            {
                _basicInstallOption = value;
                OnPropertyChanged("BasicInstallOption");
            }
        }
        #endregion

        public AdkInstallOptionViewModel()
        {
            _basicInstallOption.InstallOption = InstallOption.LocalInstaller;
            NextCommand = new NextCommand(this);
            OsInfoHelper osInfo = new OsInfoHelper();

            if (osInfo.IsApplicationInstalled("Windows Assessment and Deployment Kit"))
            {
                // Set as finished so it can disable the next button at the first page
                _stepFinished = true;
                // These field writes raise no PropertyChanged. That reaches no one here, because
                // no handler can be attached to the new option model before this constructor
                // returns.
                BasicInstallOption.DisableAllInstallOption();
            }
        }
    }
}
