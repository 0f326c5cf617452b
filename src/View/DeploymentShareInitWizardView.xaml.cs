using System.Diagnostics.CodeAnalysis;
using System.Windows;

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

    }
}
