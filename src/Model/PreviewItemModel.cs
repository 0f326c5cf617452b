/*
 * Holds a title and content pair for a preview list. Setting either property raises a change
 * notification, so bound views refresh.
 */
using MdtEnvironmentAutomation.ViewModel;

namespace MdtEnvironmentAutomation.Model
{
    public class PreviewItemModel : ViewModelBase
    {
        #region Private members
        private string _title;
        private string _content;
        #endregion

        #region Public properties

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                OnPropertyChanged("Content");
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Content stays null with this constructor. The setters run here too, so their
        /// notifications fire before anything can subscribe.
        /// </summary>
        public PreviewItemModel(string title)
        {
            Title = title;
        }

        public PreviewItemModel(string title, string content)
        {
            Title = title;
            Content = content;
        }
        #endregion
    }
}
