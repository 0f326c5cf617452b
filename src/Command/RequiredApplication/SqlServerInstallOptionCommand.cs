/*
 * Holds the commands for the SQL Server install-option page. NextCommand listens to the
 * BasicInstallOption sub-model, not to the page view model. Next is allowed once a source is
 * chosen: a local installer path, skip, or the winget option. If the step is already finished, it
 * also shows an installed notice in the info bar. Otherwise the info bar is cleared and the base
 * command decides.
 */
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    public class SqlServerInstallOptionCommand
    {
        #region End Button Command and logic

        internal class NextCommand : CommandBase
        {
            private readonly SqlServerInstallOptionViewModel _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            public NextCommand(SqlServerInstallOptionViewModel viewModel)
            {
                _viewMode = viewModel;
                // Only changes on BasicInstallOption trigger a re-check. Changes raised by the
                // page view model itself, such as StepFinished, are not subscribed to here.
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

                // With an empty installer path, skip off and winget off there is nothing to act
                // on, so Next stays disabled. Turning on skip or winget alone is enough to
                // continue.
                if (string.IsNullOrEmpty(localInstallerValue) && !skipValue && !isInstallWithWingetEnabled)
                {
                    return false;
                }

                // A finished step skips the base check, and it logs and shows the installed notice
                // on every evaluation.
                if (_viewMode.StepFinished)
                {
                    var text = MdtEnvAutomation.sqlserver_installed_text;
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
