/*
 * Sets up the MDT page of the required-application wizard: a BasicInstallOptionViewModel
 * defaulting to a local installer, with Next and Back commands bound to this instance. When the
 * installed-product check finds MDT, the step is marked finished and all options are disabled with
 * Skip selected. The ADK, WinPE and SQL Server pages follow the same pattern.
 */
using static MdtEnvironmentAutomation.Command.RequiredApplication.MdtInstallOptionCommand;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class MdtInstallOptionViewModel : WizardViewModelBase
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


        public MdtInstallOptionViewModel()
        {
            _basicInstallOption.InstallOption = InstallOption.LocalInstaller;
            NextCommand = new NextCommand(this);
            BackCommand = new BackCommand(this);
            OsInfoHelper osInfo = new OsInfoHelper();

            if (osInfo.IsApplicationInstalled("Microsoft Deployment Toolkit"))
            {
                // Set as finished so it can disable the next button at the first page
                _stepFinished = true;
                // The Skip set here survives the wizard's later DisableWinGetOption call, which
                // only rewrites a Winget choice.
                BasicInstallOption.DisableAllInstallOption();
            }
        }
    }
}
