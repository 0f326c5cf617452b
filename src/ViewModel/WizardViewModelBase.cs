/*
 * Base for each wizard page. It holds the four navigation commands, which derived constructors
 * set, plus a loading-spinner flag, a coloured info bar, and a step-finished flag that only
 * subclasses can write. ShowInfoBar and ShowErrorBar differ only in brush colour, and both ignore
 * null or empty text. ProcessActionButton maps each command's presence to its button's visibility,
 * so the commands a page sets decide which buttons appear.
 */
using MdtEnvironmentAutomation.Model;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MdtEnvironmentAutomation.ViewModel
{
    public abstract class WizardViewModelBase : ViewModelBase
    {
        private bool _showLoadingSpinner;
        private SolidColorBrush _infoBarColorBrush;
        private string _infoBarText;
        /// <summary>
        /// Protected field behind a get-only property, so pages set it directly without a
        /// PropertyChanged notification. The install-option pages set it in their constructors when
        /// the product is already installed.
        /// </summary>
        protected bool _stepFinished;

        public ICommand NextCommand { get; protected set; }
        public ICommand BackCommand { get; protected set; }
        public ICommand CancelCommand { get; protected set; }
        public ICommand FinishCommand { get; protected set; }

        public bool ShowLoadingSpinner
        {
            get { return _showLoadingSpinner; }
            set
            {
                _showLoadingSpinner = value;
                OnPropertyChanged("ShowLoadingSpinner");
            }
        }

        public SolidColorBrush InfoBarColorBrush
        {
            get { return _infoBarColorBrush; }
            set
            {
                _infoBarColorBrush = value;
                OnPropertyChanged("InfoBarColorBrush");
            }
        }

        private global::System.Windows.Visibility _infoBarVisibility = global::System.Windows.Visibility.Collapsed;
        public global::System.Windows.Visibility InfoBarVisibility
        {
            get { return _infoBarVisibility; }
            set
            {
                _infoBarVisibility = value;
                OnPropertyChanged("InfoBarVisibility");
            }
        }

        public string InfoBarText
        {
            get { return _infoBarText; }
            set
            {
                _infoBarText = value;
                OnPropertyChanged("InfoBarText");
            }
        }

        public void ShowInfoBar(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                InfoBarVisibility = global::System.Windows.Visibility.Visible;
                // Each call builds a new brush from the hex string, so the bound brush object
                // changes and PropertyChanged fires every time.
                InfoBarColorBrush = new SolidColorBrush { Color = (Color)ColorConverter.ConvertFromString("#0F6082") };
                InfoBarText = text;
            }
        }

        public void HideInfoBar()
        {
            // Leaves InfoBarColorBrush as it was, since the next Show call replaces it.
            InfoBarVisibility = global::System.Windows.Visibility.Collapsed;
            InfoBarText = null;
        }

        public void ShowErrorBar(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                InfoBarVisibility = global::System.Windows.Visibility.Visible;
                InfoBarColorBrush = new SolidColorBrush { Color = (Color)ColorConverter.ConvertFromString("#DB2100") };
                InfoBarText = text;
            }
        }

        public bool StepFinished
        {
            get { return _stepFinished; }
        }

        /// <summary>
        /// Reads the commands at call time, so call it after the derived constructor has set them.
        /// A command assigned later changes no button until this runs again. Example: the ADK page
        /// sets only NextCommand, so Back and Finish collapse and Next shows.
        /// </summary>
        public void ProcessActionButton(Button backButton, Button nextButton, Button finishButton)
        {
            backButton.Visibility = BackCommand == null ? global::System.Windows.Visibility.Collapsed : global::System.Windows.Visibility.Visible;
            nextButton.Visibility = NextCommand == null ? global::System.Windows.Visibility.Collapsed : global::System.Windows.Visibility.Visible;
            finishButton.Visibility = FinishCommand == null ? global::System.Windows.Visibility.Collapsed : global::System.Windows.Visibility.Visible;
        }

    }
}
