/*
 * Holds the deployment share path and description entered on a wizard page, raising
 * PropertyChanged on each set so bound controls refresh. Only NextCommand is set, and this
 * instance is passed to it. BackCommand stays null, so ProcessActionButton collapses the Back
 * button.
 */
using MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateDeploymentShare;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class CreateDeploymentShareViewModel : WizardViewModelBase
    {
        private string _dsPath;
        private string _dsDescription;

        #region Property
        public string DsPath
        {
            get { return _dsPath; }
            set
            {
                _dsPath = value;
                OnPropertyChanged("DsPath");
            }
        }

        public string DsDescription
        {
            get { return _dsDescription; }
            set
            {
               _dsDescription = value;
                OnPropertyChanged("DsDescription");
            }
        }
        #endregion

        public CreateDeploymentShareViewModel()
        {
            NextCommand = new CreateDeploymentShareCommand.NextCommand(this);
        }
    }
}
