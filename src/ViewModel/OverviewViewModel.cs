/*
 * Describes one row of the start screen: a numbered step with a title, an action label, finished
 * and enabled flags, and the command its button runs. GetAutomationItemCollection builds the two
 * rows. It runs the installed-product checks once to decide whether step 1 starts finished and
 * step 2 starts enabled. It also wires each row's command to open its wizard as a modal dialog
 * owned by the main window. A successful step 1 wizard then updates both rows through the captured
 * variables.
 */
using MdtEnvironmentAutomation.Command;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Properties;
using MdtEnvironmentAutomation.View;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using System.Collections.ObjectModel;
using System.Windows;

namespace MdtEnvironmentAutomation.ViewModel
{
    public class OverviewViewModel : ViewModelBase
    {
        private System.Windows.Input.ICommand _actionCommand;
        private int _sequence;
        private bool _finished;
        private string _title;
        private string _actionText;
        private bool _enabled;

        #region Property
        public bool Finished
        {
            get { return _finished; }
            set
            {
                _finished = value;
                OnPropertyChanged("Finished");
            }
        }
        public string Title
        {
            get { return _title; }
        }
        public string ActionText
        {
            get { return _actionText; }
        }
        /// <summary>
        /// Formats the number with a trailing dot, so sequence 2 reads "2.".
        /// </summary>
        public string Sequence
        {
            get { return _sequence + "."; }
        }
        /// <summary>
        /// The setter raises no PropertyChanged, so a command assigned after the view has read this
        /// property would not reach the view.
        /// </summary>
        public System.Windows.Input.ICommand ActionCommand
        {
            get { return _actionCommand; }
            set { _actionCommand = value; }
        }
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }
        #endregion

        public OverviewViewModel(int sequence, bool finished, string title, string actionText, bool enabled = true)
        {
            _sequence = sequence;
            _finished = finished;
            _title = title;
            _actionText = actionText;
            _enabled = enabled;
        }

        public static ObservableCollection<OverviewViewModel> GetAutomationItemCollection()
        {
            OsInfoHelper osInfoHelper = new OsInfoHelper(); //OS及應用程式檢查
            //必要項目未完成時，無法進行下一項
            bool nextSectionEnabled = osInfoHelper.IsApplicationInstalled("Windows Assessment and Deployment Kit")
                                   && osInfoHelper.IsApplicationInstalled("Windows Assessment and Deployment Kit Windows Preinstallation Environment Add-ons")
                                   && osInfoHelper.IsApplicationInstalled("Microsoft Deployment Toolkit")
                                   && osInfoHelper.IsWdsInstalled();
            // Step 1 starts finished, and step 2 starts enabled, only when ADK, the WinPE add-ons,
            // MDT and WDS all report installed. SQL Server is not part of this check. Step 1 keeps
            // the default enabled value of true.
            var requiredApplication = new OverviewViewModel(1, nextSectionEnabled, MdtEnvAutomation.required_app_window_title, MdtEnvAutomation.install_text);
            var deploymentShareInit = new OverviewViewModel(2, false, MdtEnvAutomation.deployment_share_init_window_title, MdtEnvAutomation.configure_text, nextSectionEnabled);

            requiredApplication.ActionCommand = new RelayCommand(execute =>
            {
                var requiredApplicationView = new RequiredApplicationWizardView()
                {
                    DataContext = new WizardViewModel(),
                    Owner = Application.Current.MainWindow,
                };
                // ShowDialog returns a nullable bool, and null counts as false. Closing the wizard
                // without a result keeps step 2 and step 1's Finished as they were.
                bool result = requiredApplicationView.ShowDialog().GetValueOrDefault();
                // The |= operator only ever raises these flags. After one successful run, a later
                // cancelled or failed run cannot disable step 2 or clear step 1's Finished.
                deploymentShareInit.Enabled |= result;
                requiredApplication.Finished |= result;
            }, canExecute => { return true; });

            deploymentShareInit.ActionCommand = new RelayCommand(execute =>
            {
                // Each click builds a fresh DeploymentShareInitialization WizardViewModel, so
                // every opening starts from new page state. The dialog result is discarded and no
                // row flags change.
                var deploymentShareInitView = new DeploymentShareInitWizardView()
                {
                    DataContext = new DeploymentShareInitialization.WizardViewModel(),
                    Owner = Application.Current.MainWindow,
                };
                deploymentShareInitView.ShowDialog();
            }, canExecute => { return true; });

            var collection = new ObservableCollection<OverviewViewModel> { requiredApplication, deploymentShareInit };

            return collection;
        }

    }
}
