/*
 * Sets up the WinPE add-ons page of the required-application wizard: a BasicInstallOptionViewModel
 * defaulting to a local installer, with Next and Back commands bound to this instance. If the
 * add-ons are reported installed, the step is marked finished and every option is disabled with
 * Skip chosen, as on the ADK, MDT and SQL Server pages.
 */
using static MdtEnvironmentAutomation.Command.RequiredApplication.WinPeServerInstallOptionCommand;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using System;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class WinPeInstallOptionViewModel : WizardViewModelBase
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


        public WinPeInstallOptionViewModel()
        {
            // LocalInstaller is set before the check, so it stays when the add-ons are missing.
            // The wizard's later WinGet pass leaves it unchanged.
            _basicInstallOption.InstallOption = InstallOption.LocalInstaller;
            NextCommand = new NextCommand(this);
            BackCommand = new BackCommand(this);
            OsInfoHelper osInfo = new OsInfoHelper();

            if (osInfo.IsApplicationInstalled("Windows Assessment and Deployment Kit Windows Preinstallation Environment Add-ons"))
            {
                // Set as finished so it can disable the next button at the first page
                _stepFinished = true;
                BasicInstallOption.DisableAllInstallOption();
            }
        }
    }
}
