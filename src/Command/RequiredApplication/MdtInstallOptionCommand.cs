/*
 * Holds the Next and Back buttons of the MDT install-option page. Next watches the view model's
 * BasicInstallOption and asks to be re-queried on each change, except those that
 * SkipInfoBarProperties filters out. Its CanExecute first requires an installer source of some
 * kind. When the MDT step has already finished, it shows a notice and allows Next. Otherwise it
 * clears the info bar and leaves the choice to the base class. Both commands expect the wizard's
 * TabControl as their parameter, and Back simply moves one tab back.
 */
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    /// <summary>
    /// Holds the Next and Back commands of the MDT install-option page.
    /// </summary>
    public class MdtInstallOptionCommand
    {
        internal class NextCommand : CommandBase
        {
            private readonly MdtInstallOptionViewModel _viewMode;

            public override void Execute(object parameter)
            {
                // The parameter is cast to TabControl, so binding any other object throws
                // InvalidCastException.
                Next((TabControl)parameter);
            }

            public NextCommand(MdtInstallOptionViewModel viewModel)
            {
                _viewMode = viewModel;
                // The subscription is made once, in the constructor, and later changes to
                // BasicInstallOption trigger the re-query.
                _viewMode.BasicInstallOption.PropertyChanged += ViewModeOnPropertyChanged;
            }

            private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Filtered changes return early and do not raise CanExecuteChanged.
                if (SkipInfoBarProperties(_viewMode, e))
                {
                    return;
                }

                OnCanExecutedChanged();
            }

            /// <summary>
            /// Next needs a local installer, a skip choice or winget install; an installed MDT
            /// shows its notice.
            /// </summary>
            public override bool CanExecute(object parameter)
            {
                var localInstallerValue = _viewMode.BasicInstallOption.GetLocalInstallerValue();
                var skipValue = _viewMode.BasicInstallOption.GetSkipValue();
                var isInstallWithWingetEnabled = _viewMode.BasicInstallOption.IsInstallWithWingetEnabled();

                // Next needs at least one source. A null or empty path, with skip off and winget
                // off, disables it no matter what StepFinished says.
                if (string.IsNullOrEmpty(localInstallerValue) && !skipValue && !isInstallWithWingetEnabled)
                {
                    return false;
                }

                // When the step is finished, this returns true without calling base.CanExecute,
                // and it writes the notice to the log on every query.
                if (_viewMode.StepFinished)
                {
                    var text = MdtEnvAutomation.mdt_installed_text;
                    Logger.Write(LogLevel.Information, text);
                    _viewMode.ShowInfoBar(text);
                    return true;
                }

                // Clearing the bar here removes a notice shown by an earlier query once the step
                // is no longer finished.
                _viewMode.HideInfoBar();
                return base.CanExecute(parameter);
            }
        }

        /// <summary>
        /// Back does not override CanExecute, so base.CanExecute alone decides whether it is
        /// enabled.
        /// </summary>
        internal class BackCommand : CommandBase
        {
            private readonly WizardViewModelBase _viewMode;

            public override void Execute(object parameter)
            {
                // The parameter must be the TabControl. Back leaves this page's values untouched.
                Back((TabControl)parameter);
            }

            public BackCommand(WizardViewModelBase viewModel)
            {
                _viewMode = viewModel;
            }
        }
    }
}
