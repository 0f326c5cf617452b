using System.Diagnostics.CodeAnalysis;
using System.Windows;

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

    }
}
