/*
 * Holds the administrator name, password and domain name entered on a wizard page. Each is a plain
 * string whose setter notifies bindings through PropertyChanged. The constructor builds Back and
 * Next commands around this instance.
 */
using MdtEnvironmentAutomation.Command.DeploymentShareInitialization.DeploymentShareConfig;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class DeploymentShareConfigViewModel : WizardViewModelBase
    {
        private string _adminName;
        private string _adminPassword;
        private string _domainName;

        #region Property
        public string AdminName
        {
            get { return _adminName; }
            set
            {
                _adminName = value;
                OnPropertyChanged("AdminName");
            }
        }

        public string AdminPassword
        {
            get { return _adminPassword; }
            set
            {
                _adminPassword = value;
                OnPropertyChanged("AdminPassword");
            }
        }

        public string DomainName
        {
            get { return _domainName; }
            set 
            { 
                _domainName = value;
                OnPropertyChanged("DomainName");
            }
        }
        #endregion

        /// <summary>
        /// No FinishCommand is set, so ProcessActionButton shows Back and Next and collapses Finish
        /// on this page.
        /// </summary>
        public DeploymentShareConfigViewModel()
        {
            BackCommand = new DeploymentShareConfigCommand.BackCommand(this);
            NextCommand = new DeploymentShareConfigCommand.NextCommand(this);
        }
    }
}
