/*
 * Wizard navigation commands for the task-sequence page, with the same shape as the share-creation
 * page. NextCommand is re-queried on view-model property changes. It asks the nested Validation
 * whether the task-sequence name and folder name are acceptable and shows the first error in the
 * view model's error bar. Validation pairs each field with its own length and character messages
 * and a maximum length, and leaves the actual checking to ParameterValidator.ValidateParameter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Command.RequiredApplication;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateTaskSequence;

public class CreateTaskSequenceCommand
{
    internal class NextCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            var obj = (TabControl)parameter;
            Next(obj);
        }

        private readonly CreateTaskSequenceViewModel _viewMode;

        public NextCommand(CreateTaskSequenceViewModel viewModel)
        {
            _viewMode = viewModel;

            _viewMode.PropertyChanged += ViewModeOnPropertyChanged;
        }

        private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SkipInfoBarProperties(_viewMode, e)) return;

            OnCanExecutedChanged();
        }

        public override bool CanExecute(object parameter)
        {
            var validate = new Validation();
            // The bar is hidden before validating so that a previous error clears once the inputs
            // pass.
            _viewMode.HideInfoBar();

            if (validate.ValidateParameters(_viewMode, out var errMsg)) return true;

            _viewMode.ShowErrorBar(errMsg!);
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

    internal class Validation : ParameterValidator
    {
        public bool ValidateName(string? tsName, out string? message)
        {
            // The BAD_LEN and BAD_CHARS keys select which of these messages ValidateParameter
            // reports for a length failure or a character failure.
            var errorMessages = new Dictionary<string, string>
            {
                { BAD_LEN, Properties.MdtEnvAutomation.ts_name_err_1 },
                { BAD_CHARS, Properties.MdtEnvAutomation.ts_name_err_2 }
            };

            // 50 is the length limit passed in for task-sequence names; folder names get 30.
            return ValidateParameter(tsName, errorMessages, 50, out message);
        }

        public bool ValidateFolderName(string? fldName, out string? message)
        {
            var errorMessages = new Dictionary<string, string>
            {
                { BAD_LEN, Properties.MdtEnvAutomation.ts_folder_err_1 },
                { BAD_CHARS, Properties.MdtEnvAutomation.ts_folder_err_2 }
            };

            return ValidateParameter(fldName, errorMessages, 30, out message);
        }

        public bool ValidateParameters(CreateTaskSequenceViewModel viewMode, out string? message)
        {
            // The name is checked first and a failure stops there, so its message is the one
            // shown. The folder check runs, and sets message, only when the name passes.
            if (!ValidateName(viewMode.TsName, out message))
                return false;

            return ValidateFolderName(viewMode.FolderName, out message);
        }
    }
}
