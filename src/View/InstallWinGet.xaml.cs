/*
 * Code-behind for a window whose DataContext must be a WinGetViewModel; otherwise the cast in the
 * cancel handler throws. Cancel passes the window itself to DoCancelCommand. Hyperlinks open
 * through the shell and are marked handled.
 */
using System.Diagnostics;
using System.Windows;
using MdtEnvironmentAutomation.ViewModel;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for InstallWinGet.xaml
    /// </summary>
    public partial class InstallWinGet : Window
    {
        public InstallWinGet()
        {
            InitializeComponent();
        }

        private void CancelBtn_OnClick(object sender, RoutedEventArgs e)
        {
            ((WinGetViewModel)DataContext).DoCancelCommand(this);
        }

        private void Hyperlink_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            var psi = new ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            };

            Process.Start(psi);
            e.Handled = true;
        }
    }
}
