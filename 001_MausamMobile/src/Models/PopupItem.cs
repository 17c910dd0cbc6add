using System;

namespace Mausam.Mobile.Models
{
    /// <summary>
    /// Entry in a selection popup. IsLine marks a row drawn as a separator.
    /// </summary>
    public class PopupItem : BaseModel
    {
        public PopupItem(string uniqueID, string title, bool isSelected, string languageShortCode,bool isLine)
        {
            this.UniqueID = uniqueID;
            this.Title = title;
            this.IsSelected = isSelected;
            this.LanguageShortCode = languageShortCode;
            this.IsLine = isLine;
        }

        /// <summary>
        /// Gets or sets the unique ID.
        /// </summary>
        /// <value>The unique ID.</value>
        public String UniqueID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public String Title
        {
            get;
            set;
        }

        private String _languageShortCode;

        /// <summary>
        /// Gets or sets the language short code.
        /// </summary>
        /// <value>The language short code.</value>
        public String LanguageShortCode
        {
            get { return _languageShortCode; }
            // Raises change on every set, even when the value is unchanged.
            set { _languageShortCode = value; RaisePropertyChanged("LanguageShortCode"); }
        }
        private bool _isSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        private bool _isLine;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is line.
        /// </summary>
        /// <value><c>true</c> if this instance is line; otherwise, <c>false</c>.</value>
        public bool IsLine
        {
            get => _isLine;
            set
            {
                _isLine = value;
                RaisePropertyChanged("IsLine");
            }
        }
    }

}
