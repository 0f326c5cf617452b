/*
 * Makes the control its own DataContext, so its XAML binds to the three properties here: a WinGet
 * view model, the automation item list and the version text.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.ViewModel;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for OverviewTabContentView.xaml
    /// </summary>
    public partial class OverviewTabContentView : UserControl
    {
        #region View Model

        /// <summary>
        /// Each read builds a fresh instance, so two bindings to this property get two separate
        /// view models.
        /// </summary>
        public OverviewWinGetViewModel WinGetViewModel => new();
        /// <summary>
        /// Calls the static factory on every read rather than caching one collection.
        /// </summary>
        public ObservableCollection<OverviewViewModel> AutomationItemCollection => OverviewViewModel.GetAutomationItemCollection();
        public string VersionText => CommonInfo.GetVersionText();

        #endregion

        #region Constructor

        public OverviewTabContentView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion
    }
}
