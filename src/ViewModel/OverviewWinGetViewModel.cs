using System.Windows;
using System.Windows.Input;
using MdtEnvironmentAutomation.Command;
using MdtEnvironmentAutomation.View;

namespace MdtEnvironmentAutomation.ViewModel
{
    /// <summary>
    /// The overview's Install WinGet button: it opens the InstallWinGet dialog over the main
    /// window.
    /// </summary>
    public class OverviewWinGetViewModel : ViewModelBase
    {
        public ICommand InstallWinGetCommand { get; } = new RelayCommand(execute =>
        {
            var installWinGetView = new InstallWinGet
            {
                DataContext = new WinGetViewModel(),
                Owner = Application.Current.MainWindow,
            };
            installWinGetView.ShowDialog();
        }, canExecute => true);
    }
}
