using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for RequiredApplicationWizardView.xaml
    /// </summary>
    public partial class RequiredApplicationWizardView : Window
    {
        #region Constructor

        public RequiredApplicationWizardView()
        {
            // No DataContext is set here, so the XAML bindings depend on one set by the caller.
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Only the TabControl's own selection counts, not a selector inside a page; a selection
        /// made before the window loads has no DataContext yet.
        /// </summary>
        private void TabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded && e.OriginalSource == TabControl)
                UpdateSelectedPage();
        }

        private void Window_OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateSelectedPage();
        }

        /// <summary>
        /// Shows the selected page's buttons and refreshes the preview.
        /// </summary>
        private void UpdateSelectedPage()
        {
            ((WizardViewModelBase)((TabItem)TabControl.SelectedItem).DataContext).ProcessActionButton(BackButton, NextButton, FinishButton);
            ((WizardViewModel)DataContext).Preview.UpdatePreviewData();
        }
    }
}
