/*
 * Code-behind for a user control that only loads its XAML content and holds no state or logic.
 */
using System.Windows.Controls;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for NavigationTabView.xaml
    /// </summary>
    public partial class NavigationTabView : UserControl
    {
        #region Constructor
        public NavigationTabView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
