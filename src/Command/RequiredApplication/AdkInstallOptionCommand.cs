/*
 * Enables and runs the Next button of the ADK install-option page. The command listens to the view
 * model's BasicInstallOption and asks to be re-queried on each property change, except the ones
 * SkipInfoBarProperties reports. When re-queried, CanExecute reads the installer path, skip flag
 * and winget flag, and shows or hides the view model's info bar as a side effect. Execute hands
 * the tab control it is bound to to the base Next.
 */
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    /// <summary>
    /// Holds the Next command of the ADK install-option page, the wizard's first page.
    /// </summary>
    public class AdkInstallOptionCommand
    {
        internal class NextCommand : CommandBase
        {
            private readonly AdkInstallOptionViewModel _viewMode;

            public override void Execute(object parameter)
            {
                // The command parameter must be the wizard's TabControl; any other object makes
                // the cast throw InvalidCastException.
                Next((TabControl)parameter);
            }

            public NextCommand(AdkInstallOptionViewModel viewModel)
            {
                _viewMode = viewModel;
                // Only BasicInstallOption is watched, so a change to StepFinished alone does not
                // re-query this command.
                _viewMode.BasicInstallOption.PropertyChanged += ViewModeOnPropertyChanged;
            }

            private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Changes that SkipInfoBarProperties reports for this view model are dropped here,
                // so they never re-query CanExecute.
                if (SkipInfoBarProperties(_viewMode, e))
                {
                    return;
                }

                OnCanExecutedChanged();
            }

            /// <summary>
            /// Next needs a local installer, a skip choice or winget install; an installed ADK
            /// shows its notice.
            /// </summary>
            public override bool CanExecute(object parameter)
            {
                var localInstallerValue = _viewMode.BasicInstallOption.GetLocalInstallerValue();
                var skipValue = _viewMode.BasicInstallOption.GetSkipValue();
                var isInstallWithWingetEnabled = _viewMode.BasicInstallOption.IsInstallWithWingetEnabled();

                // For example, an empty path with skip unchecked and winget off returns false at
                // once, before StepFinished is read, so the installed notice is not shown in that
                // case.
                if (string.IsNullOrEmpty(localInstallerValue) && !skipValue && !isInstallWithWingetEnabled)
                {
                    return false;
                }

                // A finished step returns true without consulting base.CanExecute, and it logs and
                // shows the notice on every query, not just once.
                if (_viewMode.StepFinished)
                {
                    var text = MdtEnvAutomation.adk_installed_text;
                    Logger.Write(LogLevel.Information, text);
                    _viewMode.ShowInfoBar(text);
                    return true;
                }

                // Any notice left from an earlier query is cleared before the base rule decides.
                _viewMode.HideInfoBar();
                return base.CanExecute(parameter);
            }
        }
    }
}
