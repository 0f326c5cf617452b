/*
 * Keeps the ISO file location and target folder name for an import page, notifying bindings on
 * each change. The using static directive lets the constructor name ImportOsCommand's nested
 * BackCommand and NextCommand directly, and both are handed this instance.
 */
using static MdtEnvironmentAutomation.Command.DeploymentShareInitialization.ImportOsCommand;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class ImportOsViewModel : WizardViewModelBase
    {
        private string _isoFileLocation;
        private string _folderName;
        #region  Property
        public string IsoFileLocation
        {
            get { return _isoFileLocation; }
            set
            {
                _isoFileLocation = value;
                OnPropertyChanged("IsoFileLocation");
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

        public ImportOsViewModel()
        {
            BackCommand = new BackCommand(this);
            NextCommand = new NextCommand(this);
        }
    }
}
