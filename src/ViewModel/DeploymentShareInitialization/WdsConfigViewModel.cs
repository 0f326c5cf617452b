/*
 * Holds the remote installation path for a WDS configuration page and shows the deployment share
 * path from the CreateDeploymentShareViewModel passed in. DeploymentSharePath reads DsPath live on
 * each get and returns null when no share view model was given. It raises no change notification
 * of its own.
 */
using MdtEnvironmentAutomation.Command.DeploymentShareInitialization.WdsConfig;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class WdsConfigViewModel : WizardViewModelBase
    {
        private string _remoteInstallationPath;
        private CreateDeploymentShareViewModel _deploymentShare;

        #region Property
        public string RemoteInstallationPath
        {
            get { return _remoteInstallationPath; }
            set
            {
                _remoteInstallationPath = value;
                OnPropertyChanged("RemoteInstallationPath");
            }
        }

        public string DeploymentSharePath
        {
            get { return _deploymentShare?.DsPath; }
        }
        #endregion

        public WdsConfigViewModel(CreateDeploymentShareViewModel deploymentShare)
        {
            _deploymentShare = deploymentShare;
            BackCommand = new WdsConfigCommand.BackCommand(this);
            NextCommand = new WdsConfigCommand.NextCommand(this);
        }
    }
}
