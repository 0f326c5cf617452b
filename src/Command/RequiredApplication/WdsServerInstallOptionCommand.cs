/*
 * Holds the navigation commands for the WDS server install-option page. Each command casts its
 * parameter to the TabControl and calls the base Next or Back. Neither watches the view model or
 * overrides CanExecute.
 */
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    public class WdsServerInstallOptionCommand
    {
        #region End Button Command and logic

        /// <summary>
        /// Unlike the SQL Server and WinPE pages, moving on from this page does not depend on an
        /// install-source choice or a finished step.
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
