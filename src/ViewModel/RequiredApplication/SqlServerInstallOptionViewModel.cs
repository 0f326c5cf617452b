/*
 * Sets up the SQL Server page of the required-application wizard: a BasicInstallOptionViewModel
 * defaulting to a local installer, with Next and Back commands bound to this instance. When a
 * product named Microsoft SQL Server is reported installed, the step is marked finished and the
 * choice is locked to Skip.
 */
using static MdtEnvironmentAutomation.Command.RequiredApplication.SqlServerInstallOptionCommand;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class SqlServerInstallOptionViewModel : WizardViewModelBase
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

        public SqlServerInstallOptionViewModel()
        {
            _basicInstallOption.InstallOption = InstallOption.LocalInstaller;
            NextCommand = new NextCommand(this);
            BackCommand = new BackCommand(this);
            OsInfoHelper osInfo = new OsInfoHelper();

            if (osInfo.IsApplicationInstalled("Microsoft SQL Server"))
            {
                // Set as finished so it can disable the next button at the first page
                _stepFinished = true;
                // Also sets WingetInstalled and OptionEnabled to false, writing fields directly so
                // no binding is notified.
                BasicInstallOption.DisableAllInstallOption();
            }
        }
    }
}
