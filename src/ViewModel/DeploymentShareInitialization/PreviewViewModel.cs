/*
 * Builds the summary page of the deployment share wizard by asking the owning WizardViewModel for
 * a collection of preview items. The collection is fetched once in the constructor and again
 * whenever UpdatePreviewData runs. Each time the current collection is passed in and the returned
 * one replaces it. Back and Finish commands are set, but Next is not.
 */
using static MdtEnvironmentAutomation.Command.DeploymentShareInitialization.PreviewCommand;
using MdtEnvironmentAutomation.Model;
using System.Collections.ObjectModel;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class PreviewViewModel : WizardViewModelBase
    {
        private WizardViewModel _installationWizardViewModel;
        private ObservableCollection<PreviewItemModel> _preivewData;

        #region Property
        public WizardViewModel InstallationWizardViewModel
        {
            get { return _installationWizardViewModel; }
            set
            {
                _installationWizardViewModel = value;
                OnPropertyChanged("InstallationWizardViewModel");
            }
        }

        public ObservableCollection<PreviewItemModel> PreivewData
        {
            get { return _preivewData; }
        }
        #endregion

        public PreviewViewModel(WizardViewModel viewModel)
        {
            _installationWizardViewModel = viewModel;
            // The field is still null here, so the first call receives null as its current
            // collection.
            _preivewData = _installationWizardViewModel.GetPreviewItemCollection(_preivewData);
            BackCommand = new BackCommand(this);
            FinishCommand = new FinishCommand(this);
        }

        public void UpdatePreviewData()
        {
            _preivewData = _installationWizardViewModel.GetPreviewItemCollection(_preivewData);
        }
    }
}
