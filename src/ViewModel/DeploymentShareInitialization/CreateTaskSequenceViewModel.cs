/*
 * Keeps the task sequence name and folder name typed on one wizard page, with each setter storing
 * the value and raising PropertyChanged under the property's own name. Back and Next commands get
 * this instance. FinishCommand stays null, so ProcessActionButton hides only the Finish button.
 */
using MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateTaskSequence;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class CreateTaskSequenceViewModel : WizardViewModelBase
    {
        private string _tsName;
        private string _folderName;
        #region  Property
        public string TsName
        {
            get { return _tsName; }
            set
            {
                _tsName = value;
                OnPropertyChanged("TsName");
            }
        }
        public string FolderName
        {
            get { return _folderName; }
            set
            {
                _folderName = value;
                OnPropertyChanged("FolderName");
            }
        }
        #endregion

        public CreateTaskSequenceViewModel()
        {
            BackCommand = new CreateTaskSequenceCommand.BackCommand(this);
            NextCommand = new CreateTaskSequenceCommand.NextCommand(this);
        }
    }
}
