/*
 * Owns the five page view models of the required-application wizard plus the preview, and builds
 * them in page order in its constructor. The preview receives this instance so it can later read
 * the pages' choices. After construction, the WinGet option is removed from the four pages that
 * use BasicInstallOptionViewModel. WDS has its own model and is not touched. OverviewViewModel
 * uses a new instance as the wizard dialog's DataContext.
 */
using _Logger;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class WizardViewModel : ViewModelBase
    {
        #region Property
        public AdkInstallOptionViewModel AdkInstallOption { get; set; }
        public WinPeInstallOptionViewModel WinPeInstallOption { get; set; }
        public SqlServerInstallOptionViewModel SqlServerInstallOption { get; set; }
        public MdtInstallOptionViewModel MdtInstallOption { get; set; }
        public WdsInstallOptionViewModel WdsInstallOption { get; set; }
        public PreviewViewModel Preview { get; set; }
        #endregion

        public WizardViewModel()
        {
            AdkInstallOption = new AdkInstallOptionViewModel();
            WinPeInstallOption = new WinPeInstallOptionViewModel();
            SqlServerInstallOption = new SqlServerInstallOptionViewModel();
            MdtInstallOption = new MdtInstallOptionViewModel();
            WdsInstallOption = new WdsInstallOptionViewModel();
            // Built last and given this instance. Its constructor only stores the reference, and
            // the page choices are read later by UpdatePreviewData.
            Preview = new PreviewViewModel(this);
            Logger.Write(LogLevel.Information, "WinGet install option is disabled for required applications");
            // Runs after every page is built. For the four BasicInstallOption pages it hides
            // WinGet and turns a WinGet choice into LocalInstaller, keeping any Skip set by an
            // installed-product check.
            DisableWingetOption();
        }

        private void DisableWingetOption()
        {
            AdkInstallOption.BasicInstallOption.DisableWinGetOption();
            WinPeInstallOption.BasicInstallOption.DisableWinGetOption();
            MdtInstallOption.BasicInstallOption.DisableWinGetOption();
            SqlServerInstallOption.BasicInstallOption.DisableWinGetOption();
        }
    }
}
