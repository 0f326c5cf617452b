/*
 * Models one install choice shared by the required-application pages: Winget, a local installer
 * path or Skip. It also holds flags for whether WinGet is offered and whether the options can be
 * changed. Pages set it up, then call DisableWinGetOption or DisableAllInstallOption, which change
 * state without notifying bindings. The extension methods turn the current choice into simple
 * answers: whether to skip, whether WinGet is chosen, the installer path if local, and whether
 * that path is filled. Each checks InstallOption first, so data left from another choice is
 * ignored.
 */
using MdtEnvironmentAutomation.Model;

namespace MdtEnvironmentAutomation.ViewModel.RequiredApplication
{
    public class BasicInstallOptionViewModel : WizardViewModelBase
    {
        /// <summary>
        /// Both flags start true and are switched off only by the Disable methods or by the
        /// setters.
        /// </summary>
        private bool _wingetInstalled = true;
        public bool WingetInstalled
        {
            get { return _wingetInstalled; }
            set
            {
                _wingetInstalled = value;
                OnPropertyChanged("WingetInstalled");
            }
        }
        private bool _optionEnabled = true;
        public bool OptionEnabled
        {
            get { return _optionEnabled; }
            set
            {
                _optionEnabled = value;
                OnPropertyChanged("OptionEnabled");
            }
        }
        /// <summary>
        /// Holds the enum's default value until a page sets it. Each page using this model sets
        /// LocalInstaller in its constructor.
        /// </summary>
        private InstallOption _installOption;
        public InstallOption InstallOption
        {
            get { return _installOption; }
            set
            {
                _installOption = value;
                OnPropertyChanged("InstallOption");
            }
        }
        private string _localInstaller;
        public string LocalInstaller
        {
            get { return _localInstaller; }
            set
            {
                _localInstaller = value;
                OnPropertyChanged("LocalInstaller");
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged is raised. Only a WinGet choice
        /// becomes LocalInstaller; a Skip set by an installed-product check stays.
        /// </summary>
        public void DisableWinGetOption()
        {
            _wingetInstalled = false;
            if (_installOption == InstallOption.Winget)
                _installOption = InstallOption.LocalInstaller;
        }
        /// <summary>
        /// Writes fields directly, so no PropertyChanged is raised. LocalInstaller is left
        /// untouched, but with Skip chosen GetLocalInstallerValue returns null, so a leftover path
        /// is ignored.
        /// </summary>
        public void DisableAllInstallOption()
        {
            _wingetInstalled = false;
            _optionEnabled = false;
            _installOption = InstallOption.Skip;
        }
    }

    public static class BasicInstallOptionViewModelExtension
    {
        public static bool GetSkipValue(this BasicInstallOptionViewModel viewModel)
        {
            if (viewModel.InstallOption == InstallOption.Skip)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsInstallWithWingetEnabled(this BasicInstallOptionViewModel viewModel)
        {
            if (viewModel.InstallOption == InstallOption.Winget)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the path only when LocalInstaller is chosen. With Skip or Winget chosen and a
        /// path still stored, the result is null.
        /// </summary>
        public static string GetLocalInstallerValue(this BasicInstallOptionViewModel viewModel)
        {
            if (viewModel.InstallOption == InstallOption.LocalInstaller)
            {
                return viewModel.LocalInstaller;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Both conditions are needed. LocalInstaller with a null or empty path is not ready, and
        /// neither is a filled path under Winget or Skip.
        /// </summary>
        public static bool IsLocalInstallerReady(this BasicInstallOptionViewModel viewModel)
        {
            return (viewModel.InstallOption == InstallOption.LocalInstaller && !string.IsNullOrEmpty(viewModel.LocalInstaller));
        }
    }
}
