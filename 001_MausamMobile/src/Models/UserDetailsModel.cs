/*
 * Stores the user's settings as a row of the UserDetailsModel table, keyed by Id: a preferred
 * language, a selected language and a device id. The two language setters raise a change event
 * only when the value differs; DeviceId raises none.
 */
using SQLite;

namespace Mausam.Mobile.Models
{
    [Table("UserDetailsModel")]
    public class UserDetailsModel : BaseModel
    {
        /// <summary>
        /// Id has no AutoIncrement, so the caller sets it; a plain Insert of a second row with the
        /// same Id fails, while InsertOrReplace overwrites the row.
        /// </summary>
        [PrimaryKey]
        public long Id { get; set; }

        private string _preferredLanguage;
        public string PreferredLanguage
        {
            get => _preferredLanguage;
            set
            {
                if (_preferredLanguage != value)
                {
                    _preferredLanguage = value;
                    RaisePropertyChanged("PreferredLanguage");
                }
            }
        }
        private string _selectedLanguage;
        public string SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                if (_selectedLanguage != value)
                {
                    _selectedLanguage = value;
                    RaisePropertyChanged("SelectedLanguage");
                }
            }
        }
        public string DeviceId { get; set; }
    }
}
