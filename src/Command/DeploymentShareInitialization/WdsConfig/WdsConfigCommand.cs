/*
 * Holds the commands for the WDS settings page. NextCommand checks the remote installation path
 * again whenever the view model changes, and shows the first rule that fails in the error bar.
 * Validation requires a non-empty path on a local disk drive that is not the deployment share path
 * itself. BackCommand steps back a tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Command.RequiredApplication;
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization.WdsConfig
{
    public class WdsConfigCommand
    {
        #region End Button Command and logic

        internal class NextCommand : CommandBase
        {
            private readonly WdsConfigViewModel _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            public NextCommand(WdsConfigViewModel viewModel)
            {
                _viewMode = viewModel;
                _viewMode.PropertyChanged += ViewModeOnPropertyChanged;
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
                // A new validator is created on every evaluation. It keeps no state, so nothing
                // carries over from an earlier check.
                var validator = new Validation();
                _viewMode.HideInfoBar();
                // A failed check always reaches ShowErrorBar, even when the path is empty and the
                // message is null.
                if (!validator.ValidateWdsRemotePath(_viewMode, out var message))
                {
                    _viewMode.ShowErrorBar(message);
                    return false;
                }

                return true;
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

        #region

        internal class Validation 
        {
            public bool ValidateWdsRemotePath(WdsConfigViewModel viewMode, out string message)
            {
                message = null;
                // An empty path fails without a message.
                if (string.IsNullOrEmpty(viewMode.RemoteInstallationPath))
                {
                    return false;
                }

                var osInfoHelper = new Common.OsInfoHelper();
                if (!osInfoHelper.IsLocalDiskDrive(viewMode.RemoteInstallationPath))
                {
                    message = MdtEnvAutomation.wds_path_err_1;
                    return false;
                }

                // This is a whole-string match that ignores case. D:\Share and d:\share are
                // rejected as the same path, while D:\Share\ with a trailing backslash counts as
                // different.
                if (viewMode.RemoteInstallationPath.Equals(viewMode.DeploymentSharePath, StringComparison.OrdinalIgnoreCase))
                {
                    message = MdtEnvAutomation.wds_path_err_2;
                    return false;
                }

                return true;
            }
        }

        #endregion
    }
}
