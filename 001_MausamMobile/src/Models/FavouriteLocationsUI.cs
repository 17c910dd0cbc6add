/*
 * Stores one favourite location both as a row of the FavouriteLocationsUI table and as a bindable
 * item for the UI. Most setters raise PropertyChanged only when the value actually changes, either
 * through SetProperty or through an explicit comparison. CityName and IsCurrentPlace are plain
 * properties and raise nothing. One constructor builds an item from a
 * UserInterstedLocationViewModel, and the parameterless one lets the table code create rows.
 */
using IO.Swagger.Model;
using SQLite;

namespace Mausam.Mobile.Models
{
    [Table("FavouriteLocationsUI")]
    public class FavouriteLocationsUI : BaseModel
    {
        private string _stateName;
        /// <summary>
        /// StateName is the primary key, so saving a second location under the same name through
        /// InsertOrReplace overwrites the first row instead of adding one.
        /// </summary>
        [PrimaryKey]
        public string StateName { get => _stateName; set => SetProperty(ref _stateName, value); }

        private int? _stationId;
        public int? StationId { set => SetProperty(ref _stationId, value); get => _stationId; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            // The equality check stops repeated sets of the same value from raising change events,
            // matching what SetProperty does for the other properties.
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }
        private bool _currentSelectedLocation;
        public bool CurrentSelectedLocation
        {
            get => _currentSelectedLocation;
            set
            {
                if (_currentSelectedLocation != value)
                {
                    _currentSelectedLocation = value;
                    RaisePropertyChanged("CurrentSelectedLocation");
                }
            }
        }
        private float? _longitude;
        public float? Longitude { set => SetProperty(ref _longitude, value); get => _longitude; }

        private float? _lattitude;
        public float? Lattitude { set => SetProperty(ref _lattitude, value); get => _lattitude; }

        public string CityName { set; get; }

        public bool IsCurrentPlace { get; set; }

        private bool _isDelete;
        public bool IsDelete
        {
            get => _isDelete;
            set
            {
                if (_isDelete != value)
                {
                    _isDelete = value;
                    RaisePropertyChanged("IsDelete");
                }
            }
        }

        private bool _firstFavouriteLocation;
        public bool FirstFavouriteLocation
        {
            get => _firstFavouriteLocation;
            set
            {
                if (_firstFavouriteLocation != value)
                {
                    _firstFavouriteLocation = value;
                    RaisePropertyChanged("FirstFavouriteLocation");
                }
            }
        }

        /// <summary>
        /// Copies only the station id, the station name (into StateName, the key) and the
        /// coordinates; every flag starts false and CityName stays null.
        /// </summary>
        public FavouriteLocationsUI(UserInterstedLocationViewModel userInterstedLocationViewModel)
        {
            StationId = userInterstedLocationViewModel.StationId;
            StateName = userInterstedLocationViewModel.Station;
            Longitude = userInterstedLocationViewModel.Longitude;
            Lattitude = userInterstedLocationViewModel.Lattitude;
        }

        public FavouriteLocationsUI()
        {
        }

    }
}
