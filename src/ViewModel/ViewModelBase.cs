/*
 * Base class giving view models INotifyPropertyChanged through OnPropertyChanged, plus an
 * IsExecuting flag. Every setter here raises the event even when the value is unchanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MdtEnvironmentAutomation.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private bool _isExecuting;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation. Names are passed as strings and must
        /// match the property exactly.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public bool IsExecuting
        {
            get { return _isExecuting; }
            set
            {
                _isExecuting = value;
                OnPropertyChanged("IsExecuting");
            }
        }
    }
}
