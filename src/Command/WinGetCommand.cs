/*
 * Holds the two buttons of the InstallWinGet window. Install is enabled while the view model's
 * required information is valid. It is re-queried on every property change of that view model.
 * Install runs the WinGet sequence in a modal progress window and then closes the window. Cancel
 * closes the window without running anything.
 */
using System;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.Properties;
using MdtEnvironmentAutomation.View;
using MdtEnvironmentAutomation.ViewModel;
using _Logger;

namespace MdtEnvironmentAutomation.Command
{
    /// <summary>
    /// The Install and Cancel buttons of the InstallWinGet window.
    /// </summary>
    public class WinGetCommand
    {
        internal class InstallCommand : CommandBase
        {
            private readonly WinGetViewModel _viewModel;

            public InstallCommand(WinGetViewModel viewModel)
            {
                _viewModel = viewModel;
                // Because the lambda forwards every property change, any edit in the window
                // re-checks ValidateRequiredInfo.
                _viewModel.PropertyChanged += (sender, e) => OnCanExecutedChanged();
            }

            public override bool CanExecute(object parameter)
            {
                return _viewModel.ValidateRequiredInfo();
            }

            /// <summary>
            /// Runs the WinGet sequence in the progress window, then closes the InstallWinGet
            /// window it is given.
            /// </summary>
            public override void Execute(object parameter)
            {
                try
                {
                    // The sequence is built from this window's view model, and it is built when
                    // the button is clicked, not beforehand.
                    var sequence = new InstallWinGetTemplateProcessor().ApplyViewModelToTaskTemplateObject(_viewModel);
                    new ProgressBarView(sequence).ShowDialog();
                    // The window is closed only after the progress dialog returns without an
                    // exception.
                    CloseWindowCommand.Execute(parameter);
                }
                catch (Exception e)
                {
                    Logger.Write(LogLevel.Error, e);
                    // On failure the window stays open and shows the error bar, so the user can
                    // retry.
                    _viewModel.ShowErrorBar(MdtEnvAutomation.winget_install_fail);
                }
            }
        }

        internal class CancelCommand : CommandBase
        {
            public override void Execute(object parameter)
            {
                // The parameter is the window to close; no sequence or view model is involved.
                CloseWindowCommand.Execute(parameter);
            }
        }
    }
}
