using System.Windows;

namespace MdtEnvironmentAutomation
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Builds the window from MainWindow.xaml; named elements are unset before this call.
            InitializeComponent();
        }
    }
}
