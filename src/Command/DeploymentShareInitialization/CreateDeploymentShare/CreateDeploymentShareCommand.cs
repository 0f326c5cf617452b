/*
 * Wizard navigation commands for the deployment-share creation page. NextCommand checks the share
 * description and path through Validation. It re-evaluates whenever the view model raises
 * PropertyChanged. NextCommand also warns when the host is not in a domain and lets the user stop
 * there. Both commands cast their parameter to the wizard's TabControl and pass it to the base
 * class's Next or Back.
 */
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateDeploymentShare;

public class CreateDeploymentShareCommand
{
    #region nested class

    internal class NextCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            var isHostJoinedDomain = new Validation();
            // The domain check runs on every click, before the page change. Declining the warning
            // leaves the wizard on the current tab.
            if (!isHostJoinedDomain.TestHasServerJoinedDomain())
            {
                const string warningMessage =
                    "This system is not currently joined to an Active Directory domain. The MDT deployment tasks and policies may fail or behave unexpectedly in a non-domain environment.\r\n\r\nRecommended Action:\r\nJoin the machine to the appropriate domain before continuing.\r\n\r\nProceed with caution:\r\nYou may continue, but support and functionality may be limited/undefined.";

                // Cancel is passed as the default result, so it is the preselected button and only
                // an explicit OK continues.
                if (System.Windows.MessageBox.Show(warningMessage, "Warning", System.Windows.MessageBoxButton.OKCancel,
                    System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Cancel) ==
                    System.Windows.MessageBoxResult.Cancel)
                    return;
            }

            var obj = (TabControl)parameter;
            Next(obj);
        }

        private readonly CreateDeploymentShareViewModel _viewMode;

        public NextCommand(CreateDeploymentShareViewModel viewModel)
        {
            _viewMode = viewModel;
            // Every view-model property change comes back through this handler, so the Next
            // button's enabled state follows edits to the description and path.
            _viewMode.PropertyChanged += ViewModeOnPropertyChanged;
        }

        private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes that SkipInfoBarProperties reports return early without asking WPF to
            // re-query CanExecute.
            if (SkipInfoBarProperties(_viewMode, e)) return;

            OnCanExecutedChanged();
        }

        public override bool CanExecute(object parameter)
        {
            var validate = new Validation();

            // The bar is hidden first so that an earlier error disappears once both inputs become
            // valid.
            _viewMode.HideInfoBar();
            var result = validate.TestDeploymentShareName(_viewMode.DsDescription, out var message);
            // Both checks always run, so the path message is still available when the name passes.
            var pathResult = validate.TestDeploymentSharePath(_viewMode.DsPath, out var pathMessage);

            if (result && pathResult) return true;

            // The name's message takes priority over the path's. For example, a 3-character
            // description with an unusable path shows the name-length message.
            _viewMode.ShowErrorBar((message ?? pathMessage)!);
            return false;
        }
    }

    internal class BackCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            var obj = (TabControl)parameter;
            Back(obj);
        }

        private readonly WizardViewModelBase _viewMode;

        public BackCommand(WizardViewModelBase viewModel)
        {
            _viewMode = viewModel;
        }
    }

    #endregion
}
