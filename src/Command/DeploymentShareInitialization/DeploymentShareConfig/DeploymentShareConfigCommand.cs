/*
 * Holds the commands for the deployment-share settings page. NextCommand is enabled only when the
 * admin name, admin password and domain name are all non-blank, and it checks again whenever the
 * view model raises PropertyChanged. BackCommand steps back a tab. Validation has stricter checks
 * for the same three fields. ValidateParameters runs them in order and stops at the first one that
 * fails, returning that check's localized message.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Command.RequiredApplication;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using MdtEnvironmentAutomation.Properties;
using System.Management.Automation;
using _Logger;


namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization.DeploymentShareConfig
{
    public class DeploymentShareConfigCommand
    {
        #region End Button Command and logic

        internal class NextCommand : CommandBase
        {
            private readonly DeploymentShareConfigViewModel _viewMode;

            public override void Execute(object parameter)
            {
                Next((TabControl)parameter);
            }

            public NextCommand(DeploymentShareConfigViewModel viewModel)
            {
                _viewMode = viewModel;
                // Without this subscription, the command's availability would not follow edits to
                // the three fields.
                _viewMode.PropertyChanged += ViewModeOnPropertyChanged;
            }

            private void ViewModeOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Property changes that SkipInfoBarProperties reports for this view model are
                // dropped, and every other change is passed on.
                if (SkipInfoBarProperties(_viewMode, e))
                {
                    return;
                }

                OnCanExecutedChanged();
            }

            public override bool CanExecute(object parameter)
            {
                // Any info bar is cleared each time this is evaluated. A whitespace-only value
                // such as "  " counts as missing.
                _viewMode.HideInfoBar();
                return !string.IsNullOrWhiteSpace(_viewMode.AdminName)
                       && !string.IsNullOrWhiteSpace(_viewMode.AdminPassword)
                       && !string.IsNullOrWhiteSpace(_viewMode.DomainName);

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

    internal class Validation : ParameterValidator
    {
        /// <summary>
        /// Maps ParameterValidator's BAD_LEN and BAD_CHARS outcomes to the admin-name messages,
        /// then delegates to ValidateParameter with 50 as the limit.
        /// </summary>
        public bool ValidateName(string tsName, out string message)
        {
            var msgMap = new System.Collections.Generic.Dictionary<string, string>
            {
                {BAD_LEN, Properties.MdtEnvAutomation.ds_admin_name_err_1},
                {BAD_CHARS, Properties.MdtEnvAutomation.ds_admin_name_err_2}
            };
            return ValidateParameter(tsName, msgMap, 50, out message);
        }

        public bool ValidateAdminPassword(string fldName, out string message)
        {
            message = null;
            // A space gets its own message. Other whitespace, such as a tab, passes this test but
            // is then rejected by the \S+ lookahead below, with the general message.
            if (fldName.Contains(" "))
            {
                message = MdtEnvAutomation.ds_admin_pw_err_1;
                return false;
            }

            // Requires a digit, a lowercase letter, an uppercase letter, one of @#$%^&+= and no
            // whitespace, in 8 to 20 characters. "Aa1@aaaa" matches, while "aa1@aaaa" fails
            // because it has no uppercase letter.
            var regex = new System.Text.RegularExpressions.Regex(@"^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])(?=.*[@#$%^&+=])(?=\S+$).{8,20}$");
            var match = regex.Match(fldName);
            if (match.Success)
            {
                return true;
            }

            message = MdtEnvAutomation.ds_admin_pw_err_2;
            return false;
        }

        public bool ValidateDomainName(string input, out string message)
        {
            message = null;
            // Blank input fails with message left null, so no domain error text is produced.
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            // Each label is 1 to 63 letters, digits or hyphens, does not start or end with a
            // hyphen, and is followed by a dot; a 2 to 6 letter suffix comes last.
            // "corp.example.com" matches, while "corp" (no dot) and "-corp.com" do not.
            var regex = new System.Text.RegularExpressions.Regex(@"^((?!-)[A-Za-z0-9-]{1,63}(?<!-)\.)+[A-Za-z]{2,6}$");
            var match = regex.Match(input);
            if (match.Success)
            {
                return true;
            }
            message = MdtEnvAutomation.ds_domain_err_1;
            return false;
        }

        /// <summary>
        /// Checks name, then password, then domain. The first failure returns false with that
        /// check's message, and full success leaves message null, set by the domain check.
        /// </summary>
        public bool ValidateParameters(DeploymentShareConfigViewModel viewMode, out string message)
        {
            if (!ValidateName(viewMode.AdminName, out message))
            {
                return false;
            }

            if (!ValidateAdminPassword(viewMode.AdminPassword, out message))
            {
                return false;
            }

            if (!ValidateDomainName(viewMode.DomainName, out message))
            {
                return false;
            }
        
            return true;
        }
    }
}
