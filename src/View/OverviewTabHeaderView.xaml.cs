using System.Windows.Controls;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for OverviewTabHeaderView.xaml
    /// </summary>
    public partial class OverviewTabHeaderView : UserControl
    {
        public OverviewTabHeaderView()
        {
            InitializeComponent();
        }
    }
}
