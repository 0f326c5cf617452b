/*
 * Gathers the four file paths needed for a WinGet setup and reports whether they are all filled.
 * InstallCommand receives this instance, while CancelCommand is created without it. An error bar
 * with its own visibility and text lives here, separate from the one in WizardViewModelBase,
 * because this class derives from ViewModelBase directly.
 */
using static MdtEnvironmentAutomation.Command.WinGetCommand;
using System.Windows;
using System.Windows.Input;

namespace MdtEnvironmentAutomation.ViewModel
{
    public class WinGetViewModel : ViewModelBase
    {
        private string _vclibsPath;
        private string _uiXamlPath;
        private string _desktopAppInstallerPath;
        private string _desktopAppLicensePath;
        /// <summary>
        /// The view binds InstallCommand. CancelCommand's getter is protected, so outside code
        /// reaches the cancel action only through DoCancelCommand.
        /// </summary>
        public ICommand InstallCommand { get; set; }
        public ICommand CancelCommand { protected get; set; }

        public string VclibsPath
        {
            get { return _vclibsPath; }
            set 
            {
                _vclibsPath = value;
                OnPropertyChanged("VclibsPath");
            }
        }

        public string UiXamlPath
        {
            get { return _uiXamlPath; }
            set
            {
                _uiXamlPath = value;
                OnPropertyChanged("UiXamlPath");
            }
        }
        
        public string DesktopAppInstallerPath
        {
            get { return _desktopAppInstallerPath; }
            set
            {
                _desktopAppInstallerPath = value;
                OnPropertyChanged("DesktopAppInstallerPath");
            }
        }

        public string DesktopAppLicensePath
        {
            get { return _desktopAppLicensePath; }
            set
            {
                _desktopAppLicensePath = value;
                OnPropertyChanged("DesktopAppLicensePath");
            }
        }

        public Visibility InfoBarVisibility
        {
            get { return _infoBarVisibility; }
            set
            {
                _infoBarVisibility = value;
                OnPropertyChanged("InfoBarVisibility");
            }
        }

        /// <summary>
        /// Starts collapsed. ShowErrorBar makes it visible and HideInfoBar collapses it again.
        /// </summary>
        private Visibility _infoBarVisibility = Visibility.Collapsed;

        private string _infoBarText;
        public string InfoBarText
        {
            get { return _infoBarText; }
            set
            {
                _infoBarText = value;
                OnPropertyChanged("InfoBarText");
            }
        }

        /// <summary>
        /// Clears the text as well as hiding the bar, so the next ShowErrorBar starts from a blank
        /// message.
        /// </summary>
        public void HideInfoBar()
        {
            InfoBarVisibility = Visibility.Collapsed;
            InfoBarText = null;
        }

        /// <summary>
        /// A null or empty message leaves the bar as it was, so an empty bar is never shown. Unlike
        /// the wizard version, this method sets no colour brush.
        /// </summary>
        public void ShowErrorBar(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                InfoBarVisibility = Visibility.Visible;
                InfoBarText = text;
            }
        }

        public WinGetViewModel()
        {
            InstallCommand = new InstallCommand(this);
            CancelCommand = new CancelCommand();
        }

        public void DoCancelCommand(object param)
        {
            CancelCommand.Execute(param);
        }

        /// <summary>
        /// True only when all four paths are non-null and non-empty. For example, three paths set
        /// and DesktopAppLicensePath empty gives false. Whether the files exist is not checked.
        /// </summary>
        public bool ValidateRequiredInfo()
        {
            if (!string.IsNullOrEmpty(VclibsPath)
             && !string.IsNullOrEmpty(UiXamlPath)
             && !string.IsNullOrEmpty(DesktopAppInstallerPath)
             && !string.IsNullOrEmpty(DesktopAppLicensePath))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
