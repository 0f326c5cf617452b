/*
 * Runs the last step of the deployment-share wizard. FinishCommand turns the view model of the
 * whole installation wizard into a task list, shows those tasks in a progress window, and sets the
 * hosting window's dialog result to say whether initialization succeeded. CanExecute depends only
 * on the IsExecuting flag, and every property change on the preview view model triggers a
 * re-check. Setting the flag at the start therefore disables Finish while the work runs.
 * BackCommand steps back a tab.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.View;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using _Logger;
using MdtEnvironmentAutomation.Properties;
using MdtEnvironmentAutomation.Contract;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization
{
    public class PreviewCommand
    {
        #region End Button Command and logic

        internal class FinishCommand : CommandBase
        {
            private readonly PreviewViewModel _viewModel;

            public override void Execute(object parameter)
            {
                // The parameter here is the hosting Window, not the TabControl that the Back
                // commands take.
                try
                {
                    _viewModel.IsExecuting = true;

                    Logger.Write(LogLevel.Information, "Initializing deployment share...");
                    var processor = new DeploymentShareInitTemplateProcessor();
                    // The task list is built from InstallationWizardViewModel, the wizard-wide
                    // model, not from this page's own fields.
                    var tsXmlModel = processor.ApplyViewModelToTaskTemplateObject(_viewModel.InstallationWizardViewModel);
                    tsXmlModel.Tasks.ForEach(ele => {Logger.Write(LogLevel.Information, ele.Action.ToString());});

                    var progressBar = new ProgressBarView(tsXmlModel);
                    // ShowDialog blocks until the progress window closes, so the success message
                    // appears only after that window is gone.
                    progressBar.ShowDialog();

                    if (MessageBox.Show(Properties.MdtEnvAutomation.deployment_share_init_succeed,Properties.MdtEnvAutomation.succeed_text,
                        MessageBoxButton.OK, MessageBoxImage.Information) == MessageBoxResult.OK)
                    {
                        // DialogResult is set to true before the close command runs, so the code
                        // that opened the window sees success.
                        Logger.Write(LogLevel.Information, "Succeed to finish deployment share initialization"); 
                        ((Window)parameter).DialogResult = true;
                        CloseWindowCommand.Execute(parameter);
                    }
                }
                catch (Exception e)
                {
                    // Building the task list or running the progress window can throw. The error
                    // is logged with its stack trace, and DialogResult becomes false once the
                    // message box is acknowledged.
                    Logger.Write(LogLevel.Information, "Failed to finish deployment share initialization");
                    Logger.Write(LogLevel.Error, e.Message);
                    Logger.Write(LogLevel.Error, e.StackTrace);
                    if (MessageBox.Show(Properties.MdtEnvAutomation.deployment_share_init_fail,Properties.MdtEnvAutomation.fail_text,MessageBoxButton.OK, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                    {
                        ((Window)parameter).DialogResult = false;
                    }
                }
            }

            public FinishCommand(PreviewViewModel viewModel)
            {
                _viewModel = viewModel;
                // Unlike the page commands, every property change is forwarded here, with no
                // SkipInfoBarProperties filter.
                _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            }

            private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                OnCanExecutedChanged();
            }

            public override bool CanExecute(object parameter)
            {
                return !_viewModel.IsExecuting;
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
