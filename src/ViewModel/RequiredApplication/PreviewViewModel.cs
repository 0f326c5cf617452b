/*
 * Summarises the install choice of the ADK, WinPE, MDT and SQL Server pages for the last step of
 * the required-application wizard. Four preview items are created once with fixed labels.
 * UpdatePreviewData fills their Content from the owning wizard's pages, and PreviewData wraps the
 * same four items in a new collection on every get. Back and Finish commands are set, but Next is
 * not.
 */
using static MdtEnvironmentAutomation.Command.RequiredApplication.PreviewInstallOptionCommand;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.Properties;
using System.Collections.ObjectModel;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class PreviewViewModel : WizardViewModelBase
    {
        private readonly WizardViewModel _installationWizardViewModel;
        private PreviewItemModel _adk = new PreviewItemModel(MdtEnvAutomation.adk_text);
        private PreviewItemModel _adkPe = new PreviewItemModel(MdtEnvAutomation.winpe_text);
        private PreviewItemModel _sqlServer = new PreviewItemModel(MdtEnvAutomation.sqlserver_text);
        private PreviewItemModel _mdt = new PreviewItemModel(MdtEnvAutomation.mdt_text);

        #region Property
        public WizardViewModel InstallationWizardViewModel
        {
            get { return _installationWizardViewModel; }
        }

        public ObservableCollection<PreviewItemModel> PreviewData
        {
            // The order is ADK, WinPE, MDT, SQL Server, not the field order. Each get returns a
            // new collection holding the same four item objects.
            get { return new ObservableCollection<PreviewItemModel> { _adk, _adkPe, _mdt, _sqlServer }; }
        }
        #endregion


        public PreviewViewModel(WizardViewModel viewModel)
        {
            _installationWizardViewModel = viewModel;
            FinishCommand = new FinishCommand(this);
            BackCommand = new BackCommand(this);
        }

        public void UpdatePreviewData()
        {
            // Reads each page's current choice, so the summary reflects only edits made before
            // this call.
            _adk.Content = GetInstallOptionText(_installationWizardViewModel.AdkInstallOption.BasicInstallOption);
            _adkPe.Content = GetInstallOptionText(_installationWizardViewModel.WinPeInstallOption.BasicInstallOption);
            _mdt.Content = GetInstallOptionText(_installationWizardViewModel.MdtInstallOption.BasicInstallOption);
            _sqlServer.Content = GetInstallOptionText(_installationWizardViewModel.SqlServerInstallOption.BasicInstallOption);
        }

        private string GetInstallOptionText(BasicInstallOptionViewModel option)
        {
            switch (option.InstallOption)
            {
                case InstallOption.Winget:
                    return MdtEnvAutomation.winget_text;
                // Returns the stored path as is. A LocalInstaller choice with no path gives null,
                // the same result as an unlisted enum value.
                case InstallOption.LocalInstaller:
                    return option.LocalInstaller;
                case InstallOption.Skip:
                    return MdtEnvAutomation.skip_text;
                default:
                    return null;
            }
        }
    }
}
