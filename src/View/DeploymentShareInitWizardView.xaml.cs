using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using MdtEnvironmentAutomation.ViewModel;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Interaction logic for DeploymentShareInitWizardView.xaml
    /// </summary>
    public partial class DeploymentShareInitWizardView : Window
    {
        #region Constructor

        public DeploymentShareInitWizardView()
        {
            // Creates TbTitle and TabControl from the XAML. No DataContext is set here.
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

        /// <summary>
        /// A PasswordBox can't be bound, so each change sets AdminPassword here.
        /// </summary>
        private void AdminPasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((WizardViewModel)DataContext).DeploymentShareConfig.AdminPassword = AdminPasswordBox.Password;
        }
    }
}
