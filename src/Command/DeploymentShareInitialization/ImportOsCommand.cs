/*
 * Holds the commands for the operating-system import page. NextCommand is enabled only when the
 * chosen ISO holds a Windows image and the target folder name is valid. On each CanExecute it
 * hands the view model to one shared Validation instance. That instance mounts the ISO through
 * PowerShell, reads the drive letter of its single volume, looks for sources\install.wim there and
 * dismounts the image again. Validation keeps the last error in a field, which ValidateFolderName
 * reads and GetErrorMessage returns for the error bar, so the ISO check has to run before the
 * folder check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Management.Automation;
using System.Text;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Command.RequiredApplication;
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.Properties;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using _Logger;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization
{
    public class ImportOsCommand
    {
        #region End Button Command and logic

        internal class NextCommand : CommandBase
        {
            private readonly ImportOsViewModel _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            /// <summary>
            /// One Validation instance lives as long as the command, so its stored error message
            /// carries over between evaluations.
            /// </summary>
            private Validation _validation = new Validation(new PowerShellTaskService());

            public NextCommand(ImportOsViewModel viewModel)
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
                // The view model is set on every call because Validation reads it from a field,
                // not from a parameter.
                _validation.SetViewModel(_viewMode);
                _viewMode.HideInfoBar();

                // The && short-circuits, so the folder name is only checked when the ISO check
                // passed. A failure in either check leaves its message in Validation for the error
                // bar.
                if (_validation.ValidateIsoInfo() && _validation.ValidateFolderName())
                {
                    return true;
                }

                _viewMode.ShowErrorBar(_validation.GetErrorMessage());
                return false;
            }
        }

        public class Validation : ParameterValidator
        {
            private readonly IPowerShellTaskService _psService;
            private ImportOsViewModel _viewMode;
            private string _errMessage;
            /// <summary>
            /// Output of the mount script. The base object of its first element is used as the
            /// drive letter of the mounted volume.
            /// </summary>
            private Collection<PSObject> _importedOsLabel;

            public void SetViewModel(ImportOsViewModel viewMode)
            {
                _viewMode = viewMode;
            }

            public Validation(IPowerShellTaskService psService)
            {
                _psService = psService;
            }

            /// <summary>
            /// An empty ISO path fails before anything is mounted and without setting a message.
            /// The error bar then shows whatever message was stored last.
            /// </summary>
            public bool ValidateIsoInfo()
            {
                if (string.IsNullOrWhiteSpace(_viewMode.IsoFileLocation))
                {
                    return false;
                }

                try
                {
                    if (!MountIso())
                    {
                        return false;
                    }

                    return ValidateWimPresence(_importedOsLabel[0].BaseObject.ToString());
                }
                finally
                {
                    // The finally block dismounts the image even when the mount failed, the WIM
                    // was missing or an exception escaped, so each evaluation leaves no ISO
                    // attached.
                    _psService.ExecuteCommandIn32Bit($"Dismount-DiskImage -ImagePath {QuotePsLiteral(_viewMode.IsoFileLocation)}");
                }
            }

            public string GetErrorMessage()
            {
                return _errMessage;
            }

            public bool ValidateFolderName()
            {
                var msgMap = new Dictionary<string, string>
                {
                    {BAD_LEN, Properties.MdtEnvAutomation.iso_folder_err_1},
                    {BAD_CHARS, Properties.MdtEnvAutomation.iso_folder_err_2}
                };
                // An error stored by the ISO check stops this check early. After a successful ISO
                // check the field is null, because ValidateWimPresence clears it.
                if (!string.IsNullOrEmpty(_errMessage))
                {
                    return false;
                }

                // Delegates with 30 as the limit and writes the chosen message, or none, into the
                // shared error field.
                return ValidateParameter(_viewMode.FolderName, msgMap, 30, out _errMessage);
            }

            private bool ValidateWimPresence(string basePath)
            {
                _errMessage = null;
                // With a drive letter of "E", the path checked is E:\sources\install.wim.
                if (File.Exists(Path.Combine(basePath + ":\\", "sources", "install.wim")))
                {
                    return true;
                }

                _errMessage = Properties.MdtEnvAutomation.iso_format_err_1;
                return false;
            }

            private bool MountIso()
            {
                if (string.IsNullOrEmpty(_viewMode.IsoFileLocation))
                {
                    _errMessage = Properties.MdtEnvAutomation.iso_format_err_1;
                    return false;
                }

                try
                {
                    var st = new StringBuilder();
                    // The script mounts the image, keeps its device path, and outputs the drive
                    // letter of each volume on that disk.
                    st.AppendLine($"$devPath = (Mount-DiskImage -ImagePath {QuotePsLiteral(_viewMode.IsoFileLocation)}).DevicePath");
                    st.AppendLine($"(Get-DiskImage -DevicePath \"$devPath\" | Get-Volume).DriveLetter");
                    _importedOsLabel = _psService.ExecuteCommandIn32Bit(st.ToString());
                    // Exactly one returned value is accepted. An image with no volume, or with
                    // several volumes, fails the same way as a bad ISO.
                    if (_importedOsLabel != null && _importedOsLabel.Count == 1)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // A thrown failure is logged with its stack trace and reported with the same
                    // format error as an ISO without a usable volume.
                    _errMessage = Properties.MdtEnvAutomation.iso_format_err_1;
                    Logger.Write(LogLevel.Error, e.Message + "\r\n" + e.StackTrace);
                }
        
                _errMessage = Properties.MdtEnvAutomation.iso_format_err_1;
                return false;
            }

            /// <summary>
            /// Wraps a value in single quotes for PowerShell. It doubles the ASCII apostrophe and
            /// the four typographic single quotes that PowerShell also treats as quote characters,
            /// so the path cannot close the literal early. For example, C:\iso\a'b.iso becomes
            /// 'C:\iso\a''b.iso'.
            /// </summary>
            private static string QuotePsLiteral(string value)
            {
                var escaped = value
                    .Replace("'", "''")
                    .Replace("\u2018", "\u2018\u2018")
                    .Replace("\u2019", "\u2019\u2019")
                    .Replace("\u201A", "\u201A\u201A")
                    .Replace("\u201B", "\u201B\u201B");
                return "'" + escaped + "'";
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
