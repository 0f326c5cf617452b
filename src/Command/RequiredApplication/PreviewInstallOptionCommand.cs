/*
 * Drives the preview page of the required-application wizard. Finish builds a task sequence from
 * the wizard's view model, runs it in a modal progress window and reports success or failure in a
 * message box. On success it sets the owning window's DialogResult to true and closes it; on
 * failure it sets DialogResult to false. Finish is re-queried on every property change of the
 * preview view model and stays disabled while IsExecuting is true. Back moves the TabControl one
 * tab back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.View;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using _Logger;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    public class PreviewInstallOptionCommand
    {
        /// <summary>
        /// Installs the chosen applications from the preview page and closes the wizard with the
        /// result, which the overview reads to enable step 2.
        /// </summary>
        internal class FinishCommand : CommandBase
        {
            private readonly PreviewViewModel _viewModel;

            public override void Execute(object parameter)
            {
                // Any exception thrown while building the sequence, running it or closing the
                // window ends up in the catch block below.
                try
                {
                    // Set before the work starts so CanExecute turns false and Finish cannot be
                    // started twice.
                    _viewModel.IsExecuting = true;

                    Logger.Write(LogLevel.Information, "Installing required applications...");
                    // The processor fills the task template from the whole wizard view model held
                    // by the preview page, not from the preview page alone.
                    var processor = new RequiredApplicationTemplateProcessor();
                    var sequence = processor.ApplyViewModelToTaskTemplateObject(_viewModel.InstallationWizardViewModel)
                                   ?? throw new InvalidOperationException("The required application task template could not be read.");
                    // Each task's action is logged before anything runs, so the log records the
                    // planned sequence even if the run fails.
                    sequence.Tasks.ForEach(ele => { Logger.Write(LogLevel.Information, ele.Action.ToString()); });

                    // ShowDialog blocks here until the progress window closes, so the success box
                    // only appears after the tasks have ended.
                    new ProgressBarView(sequence).ShowDialog();

                    // The success path is taken only when the box returns OK.
                    if (MessageBox.Show(Properties.MdtEnvAutomation.required_app_install_succeed, Properties.MdtEnvAutomation.succeed_text,
                        MessageBoxButton.OK, MessageBoxImage.Information) == MessageBoxResult.OK)
                    {
                        Logger.Write(LogLevel.Information, "Succeed to install required applications");
                        ((Window)parameter).DialogResult = true;
                        // The parameter must be the wizard Window. Setting DialogResult first is
                        // what carries the result back to whoever called ShowDialog.
                        CloseWindowCommand.Execute(parameter);
                    }
                }
                catch (Exception e)
                {
                    // Both a plain failure line and the exception itself are logged.
                    Logger.Write(LogLevel.Information, "Failed to install required applications");
                    Logger.Write(LogLevel.Error, e);
                    // In WPF, setting DialogResult on a window shown with ShowDialog also closes
                    // it, so the wizard ends with false.
                    if (MessageBox.Show(Properties.MdtEnvAutomation.required_app_install_fail, Properties.MdtEnvAutomation.fail_text, MessageBoxButton.OK, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                    {
                        ((Window)parameter).DialogResult = false;
                    }
                }
            }

            public FinishCommand(PreviewViewModel viewModel)
            {
                _viewModel = viewModel;
                // Every property change on the preview view model, including IsExecuting,
                // re-queries Finish.
                _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            }

            private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                OnCanExecutedChanged();
            }

            /// <summary>
            /// Finish stays disabled while the tasks are executing.
            /// </summary>
            public override bool CanExecute(object parameter)
            {
                // Only IsExecuting matters here; nothing else on the preview page can disable
                // Finish.
                return !_viewModel.IsExecuting;
            }
        }

        internal class BackCommand : CommandBase
        {
            private readonly WizardViewModelBase _viewMode;

            public override void Execute(object parameter)
            {
                // The parameter must be the wizard's TabControl.
                Back((TabControl)parameter);
            }

            public BackCommand(WizardViewModelBase viewModel)
            {
                _viewMode = viewModel;
            }
        }
    }
}
