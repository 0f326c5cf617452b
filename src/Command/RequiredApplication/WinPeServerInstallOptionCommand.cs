/*
 * Holds the commands for the WinPE install-option page. NextCommand follows changes on the
 * BasicInstallOption sub-model and allows moving on once a local installer path, skip, or the
 * winget option is chosen. When the step is already finished, it logs the installed notice, shows
 * it in the info bar and allows Next. Otherwise it clears the info bar and leaves the decision to
 * the base command.
 */
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    public class WinPeServerInstallOptionCommand
    {
        #region End Button Command and logic

        internal class NextCommand : CommandBase
        {
            private readonly WinPeInstallOptionViewModel _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            public NextCommand(WinPeInstallOptionViewModel viewModel)
            {
                _viewMode = viewModel;
                // The subscription is on BasicInstallOption, so changes raised only by the page
                // view model, such as StepFinished, do not trigger a re-check.
                _viewMode.BasicInstallOption.PropertyChanged += ViewModeOnPropertyChanged;
            }

            private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (SkipInfoBarProperties(_viewMode, e))
                {
                    return;
                }

                OnCanExecutedChanged();
            }

            public override bool CanExecute(object parameter)
            {
                var localInstallerValue = _viewMode.BasicInstallOption.GetLocalInstallerValue();
                var skipValue = _viewMode.BasicInstallOption.GetSkipValue();
                var isInstallWithWingetEnabled = _viewMode.BasicInstallOption.IsInstallWithWingetEnabled();

                // The three values come from the sub-model at each evaluation. For example, an
                // empty path with skip off and winget off returns false, while the same empty path
                // with winget on goes on to the checks below.
                if (string.IsNullOrEmpty(localInstallerValue) && !skipValue && !isInstallWithWingetEnabled)
                {
                    return false;
                }

                // A finished step returns true without consulting the base command.
                if (_viewMode.StepFinished)
                {
                    var text = MdtEnvAutomation.winpe_installed_text;
                    Logger.Write(LogLevel.Information, text);
                    _viewMode.ShowInfoBar(text);
                    return true;
                }

                _viewMode.HideInfoBar();
                return base.CanExecute(parameter);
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
