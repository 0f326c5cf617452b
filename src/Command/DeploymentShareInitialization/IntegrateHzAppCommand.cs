/*
 * Holds the navigation commands for this wizard page. Each one casts its parameter to the hosting
 * TabControl and calls the base Next or Back. Neither listens to the view model, so nothing on
 * this page changes whether they can run.
 */
using System.Windows.Controls;
using MdtEnvironmentAutomation.Command.RequiredApplication;
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using MdtEnvironmentAutomation.Properties;


namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization
{
    public class IntegrateHzAppCommand
    {
        #region End Button Command and logic

        /// <summary>
        /// Unlike the Next commands of the other pages, this one neither subscribes to
        /// PropertyChanged nor overrides CanExecute.
        /// </summary>
        internal class NextCommand : CommandBase
        {
            private readonly WizardViewModelBase _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            public NextCommand(WizardViewModelBase viewModel)
            {
                _viewMode = viewModel;
            }
        }

        internal class BackCommand : CommandBase
        {
            private readonly WizardViewModelBase _viewMode;

            public override void Execute(object parameter)
            {
                Back((TabControl)parameter);
            }

            public BackCommand(WizardViewModelBase viewModel)
            {
                _viewMode = viewModel;
            }
        }

        #endregion
    }
}
