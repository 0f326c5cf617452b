using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MdtEnvironmentAutomation.ViewModel;

namespace MdtEnvironmentAutomation.Command
{
    /// <summary>
    /// Base of every wizard command: CanExecute is true unless a page overrides it, and Next and
    /// Back move the wizard's TabControl by one page.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        protected static readonly ICommand CloseWindowCommand = new RelayCommand(window => ((Window)window).Close(), _ => true);

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);

        protected void OnCanExecutedChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        protected static void Next(TabControl tabControl)
        {
            tabControl.SelectedIndex++;
        }

        protected static void Back(TabControl tabControl)
        {
            tabControl.SelectedIndex--;
        }

        /// <summary>
        /// True for the info-bar properties that CanExecute itself changes, so that they don't
        /// re-query it.
        /// </summary>
        protected static bool SkipInfoBarProperties(WizardViewModelBase viewModel, PropertyChangedEventArgs e)
        {
            return e.PropertyName is nameof(WizardViewModelBase.InfoBarVisibility)
                or nameof(WizardViewModelBase.InfoBarText)
                or nameof(WizardViewModelBase.InfoBarColorBrush);
        }
    }
}
