/*
 * A reusable path picker. Its button opens either a file-open dialog or a folder picker, chosen by
 * IsFolderSelector, and writes the chosen path into FilePath. All settings are dependency
 * properties, so the host page can bind them. The inner XAML binds to the control itself through
 * Root, while bindings set on the control still use the page's DataContext. A cancelled dialog
 * leaves FilePath as it was.
 */
using System.Windows;
using System.Windows.Controls;
using FileOpenDlg = Microsoft.Win32.OpenFileDialog;
using FolderBrowserDlg = Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for FileSelectorView.xaml
    /// </summary>
    public partial class FileSelectorView : UserControl
    {
        #region DependencyProperty

        /// <summary>
        /// Registered without metadata, so the default is null and bindings are one-way unless the
        /// host asks for TwoWay; a binding must be TwoWay for a picked path to reach the view
        /// model.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty
            = DependencyProperty.Register("FilePath", typeof(string), typeof(FileSelectorView));

        public static readonly DependencyProperty ComponentWidthProperty
            = DependencyProperty.Register("ComponentWidth", typeof(int), typeof(FileSelectorView), new PropertyMetadata(default(int)));

        public static readonly DependencyProperty ComponentHeightProperty
            = DependencyProperty.Register("ComponentHeight", typeof(int), typeof(FileSelectorView), new PropertyMetadata(default(int)));

        /// <summary>
        /// A distinct property from the inherited UIElement.IsEnabled, defaulting to false; setting
        /// it does not change the inherited one by itself.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty
            = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(FileSelectorView), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty AutomationIdProperty
            = DependencyProperty.Register("AutomationId", typeof(string), typeof(FileSelectorView));

        public static readonly DependencyProperty IsFolderSelectorProperty
            = DependencyProperty.Register("IsFolderSelector", typeof(bool), typeof(FileSelectorView));

        /// <summary>
        /// Holds a complete dialog filter string of description and pattern pairs, not a bare
        /// extension; when it is non-empty it replaces the default filter entirely.
        /// </summary>
        public static readonly DependencyProperty FileExtensionProperty
            = DependencyProperty.Register("FileExtension", typeof(string), typeof(FileSelectorView));

        #endregion
        #region Constructor

        public FileSelectorView()
        {
            InitializeComponent();
            // Bindings inside the control's XAML resolve against this control's own properties,
            // while the control itself keeps its parent's DataContext for the bindings set on it.
            Root.DataContext = this;
        }

        #endregion

        #region Public Property

        /// <summary>
        /// WPF bindings and XAML call GetValue/SetValue directly and bypass these wrappers, so any
        /// logic added here would not run for bound values.
        /// </summary>
        public string FilePath { get => (string)GetValue(FilePathProperty); set => SetValue(FilePathProperty, value); }
        public int ComponentWidth { get => (int)GetValue(ComponentWidthProperty); set => SetValue(ComponentWidthProperty, value); }
        public int ComponentHeight { get => (int)GetValue(ComponentHeightProperty); set => SetValue(ComponentHeightProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public string AutomationId { get => (string)GetValue(AutomationIdProperty); set => SetValue(AutomationIdProperty, value); }
        public bool IsFolderSelector { get => (bool)GetValue(IsFolderSelectorProperty); set => SetValue(IsFolderSelectorProperty, value); }
        public string FileExtension { get => (string)GetValue(FileExtensionProperty); set => SetValue(FileExtensionProperty, value); }

        #endregion

        #region Private Methods

        private void SelectFile_OnClick(object sender, RoutedEventArgs e)
        {
            // Folder mode returns early, so FileExtension and the file filter have no effect on
            // it.
            if (IsFolderSelector)
            {
                SelectFolder();
                return;
            }

            SelectFile();
        }

        private void SelectFile()
        {
            var fileDlg = new FileOpenDlg
            {
                Filter = @"executable file (*.exe)|*.exe|MSI file (*.msi)|*.msi|All files (*.*)|*.*"
            };
            if (!string.IsNullOrEmpty(FileExtension))
                fileDlg.Filter = FileExtension;

            fileDlg.FilterIndex = 0;
            // Puts the process's current directory back after the dialog closes, so browsing does
            // not change relative-path resolution elsewhere.
            fileDlg.RestoreDirectory = true;

            // ShowDialog returns a nullable bool; only true assigns the path, so cancel or close
            // keeps the old value.
            if (fileDlg.ShowDialog() == true) FilePath = fileDlg.FileName;
        }

        private void SelectFolder()
        {
            // The dialog is disposable; using releases it after the result is read.
            using var folderDlg = new FolderBrowserDlg
            {
                IsFolderPicker = true
            };

            // Only Ok assigns the path; Cancel or any other result changes nothing.
            if (folderDlg.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                FilePath = folderDlg.FileName;
        }

        #endregion
    }
}
