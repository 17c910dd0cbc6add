/*
 * Turns weather API view models into display-ready models. Values become localized strings with
 * unit labels, and missing values become the NA or empty-data labels from the translation
 * resources. StateWeatherDataModel gathers one station's current and city weather together with
 * its forecast, district warning, warning and radar collections, which callers build from the
 * other classes here. Dates are formatted with a CultureInfo built from the preferred language
 * held by Singleton.Instanance, so that value must be a valid culture name before any constructor
 * runs. Several nullable API values are cast or read with .Value, and these throw when null.
 */
using IO.Swagger.Model;
using Mausam.Mobile.Translations;
using Mausam.Mobile.GlobalHelpers;
using System.Collections.ObjectModel;

using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Mausam.Mobile.Models
{
    public class StateWeatherDataModel: BaseModel
    {
        /// <summary>
        /// Leaves every string null and the collections empty; only the main constructor fills in
        /// labels.
        /// </summary>
        public StateWeatherDataModel()
        {
        }

        /// <summary>
        /// The current-weather and city-weather view models may be null, and each gets its own
        /// fallback labels. station must not be null, because its StationId is read
        /// unconditionally at the end.
        /// </summary>
        public StateWeatherDataModel(CurrentWeatherViewModel currentWeatherViewModel, ObservableCollection<WeatherForecastModel> weatherForecastModels
            , ObservableCollection<DistrictWarningModel> districtWarningModels, ObservableCollection<WarningModel> warningModels,
                                        CityWeatherViewModel cityWeatherViewModel,
                                                ObservableCollection<RadarInfoModel> radarInfoList, string defaultBackgroundImageURL, Station station)
        {
            // When current weather is present, its fields are copied and labeled. Without it, the
            // else branch sets placeholder labels and keeps the default background URL instead.
            if (currentWeatherViewModel != null)
            {
                Humidity = currentWeatherViewModel.Humidity;
                Weather = currentWeatherViewModel.Weather;
                Nebulosity = currentWeatherViewModel.Nebulosity;
                this.BackgroundImage = currentWeatherViewModel.BackGroundImage;
                // Appends the space label straight after the raw speed value, so no unit text is
                // added here.
                this.WindSpeed = currentWeatherViewModel.WindSpeed + AppResources.Label_Space;
                WindDirectionMessage = !string.IsNullOrEmpty(currentWeatherViewModel.WindDirectionMessage) ? currentWeatherViewModel.WindDirectionMessage : AppResources.Label_NA;
                this.WindDirection = currentWeatherViewModel.WindDirection;
                // Zero is treated like a missing reading: Temp 0 shows the NA label, while Temp 31
                // shows "31" followed by the degree label.
                this.WeatherDegress = currentWeatherViewModel.Temp == null || currentWeatherViewModel.Temp == 0 ? AppResources.Label_NA : currentWeatherViewModel.Temp + AppResources.Label_Degree;
                this.WeatherState = currentWeatherViewModel.Station;
                // Throws if StationId is null; the value is replaced anyway by station.StationId
                // at the end of the constructor.
                StationId = (int)currentWeatherViewModel.StationId;
                // Uses the device clock in month-day-year form, not the observation date.
                Date = DateTime.Now.ToString("MM-dd-yyyy");
                // The cast throws when IsAWSStation is null, as do the .Value reads of WeatherDate
                // below.
                IsAWSStation = (bool)currentWeatherViewModel.IsAWSStation;
                // A preferred language of hi-IN gives Hindi month names, and an invalid culture
                // name makes the CultureInfo constructor throw.
                WidgetDate = currentWeatherViewModel.WeatherDate.Value.ToString(GlobalConstants.ShortMonthDateTimeFormat, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
                // A null Humidity prints as an empty string and gets the NA label; 65 becomes "65"
                // followed by the percentage label.
                DropPercentage = !string.IsNullOrEmpty(currentWeatherViewModel.Humidity.ToString()) ? currentWeatherViewModel.Humidity.ToString() + AppResources.Label_Percentage : AppResources.Label_NA;
                // Takes the raw message with no NA fallback, so this can be null or empty while
                // WindDirectionMessage shows NA.
                CycloneDirection = currentWeatherViewModel.WindDirectionMessage;
                this.CurrentWeather = true;
                // Each of the four sun and moon times falls back to the empty-data label, not NA,
                // when null or empty.
                Sunrise = string.IsNullOrEmpty(currentWeatherViewModel.SunRise) ? AppResources.Label_EmptyData : currentWeatherViewModel.SunRise;
                Sunset = string.IsNullOrEmpty(currentWeatherViewModel.SunSet) ? AppResources.Label_EmptyData : currentWeatherViewModel.SunSet;
                Moonrise = string.IsNullOrEmpty(currentWeatherViewModel.MoonRise) ? AppResources.Label_EmptyData : currentWeatherViewModel.MoonRise;
                Moonset = string.IsNullOrEmpty(currentWeatherViewModel.MoonSet) ? AppResources.Label_EmptyData : currentWeatherViewModel.MoonSet;
                ObservationDate = currentWeatherViewModel.WeatherDate.Value.ToString(GlobalConstants.TotalDateTimeFormat, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
            }
            else
            {
                // Only this branch sets DefaultBackgroundImageURl, while BackgroundImage,
                // WindSpeed, Humidity and ObservationDate stay unset.
                DefaultBackgroundImageURl = defaultBackgroundImageURL;
                this.CurrentWeather = false;
                this.WeatherDegress = AppResources.Label_NA;
                DropPercentage = AppResources.Label_NA;
                WindDirectionMessage = AppResources.Label_NA;
                Sunrise = AppResources.Label_EmptyData;
                Sunset = AppResources.Label_EmptyData;
                Moonrise = AppResources.Label_EmptyData;
                Moonset = AppResources.Label_EmptyData;
            }

            if (cityWeatherViewModel != null)
            {
                // A null or empty Max or Min shows NA. Otherwise the text gets the degree label,
                // so "38" becomes "38" plus that label.
                this.MaximumTemp = string.IsNullOrEmpty(cityWeatherViewModel.Max) ? AppResources.Label_NA : cityWeatherViewModel.Max + AppResources.Label_Degree;
                this.MinimumTemp = string.IsNullOrEmpty(cityWeatherViewModel.Min) ? AppResources.Label_NA : cityWeatherViewModel.Min + AppResources.Label_Degree;
                // A null date yields an empty string. Unlike the other dates in this file, no
                // preferred-language culture is passed here.
                MinimumDate = string.Format("{0:dd-MM-yyyy}", cityWeatherViewModel.MinTempDate);
                MaximumDate = string.Format("{0:dd-MM-yyyy}", cityWeatherViewModel.MaxTempDate);
                // Throws when the city StationId is null.
                this.CityWeatherStationId = (int)cityWeatherViewModel.StationId;
                this.CityWeatherState = string.IsNullOrEmpty(cityWeatherViewModel.Station) ? "" : cityWeatherViewModel.Station;
                // A null nullable Rainfall prints as empty and gets NA; 12 becomes "12", a space
                // and the Rainfall_mm label.
                RainFall = !string.IsNullOrEmpty(cityWeatherViewModel.Rainfall.ToString()) ? cityWeatherViewModel.Rainfall.ToString() + " " +  AppResources.Rainfall_mm : AppResources.Label_NA;
            }
            else
            {
                // MinimumDate, MaximumDate and the city station fields keep their defaults here.
                this.MaximumTemp = AppResources.Label_NA;
                this.MinimumTemp = AppResources.Label_NA;
                this.RainFall = AppResources.Label_NA;
            }

            // Stores the caller's collection instances in place of the empty defaults. Later
            // changes to those collections show here, and a null argument leaves the property
            // null.
            this.WeatherForecastDataList = weatherForecastModels;
            WarningDataList = districtWarningModels;
            WarningMessageList = warningModels;
            RadarInfoList = radarInfoList;
            this.Station = station;
            // Overrides any StationId taken from current weather. Throws NullReferenceException if
            // station is null, and InvalidOperationException if its StationId is null.
            StationId = (int)station.StationId;

        }

        #region Public Properties
               
        public string WeatherDegress { get; set; }

        public int StationId { get; set; }

        public string WeatherState { get; set; }

        public string CityWeatherState { get; set; }

        public string Date { get; set; }

        public string WidgetDate { get; set; }

        /// <summary>
        /// Time, Rain, Sucess and the four TimeOfissue and ValidUpto fields are not set by either
        /// constructor of this class.
        /// </summary>
        public string Time { get; set; }

        public string DropPercentage { get; set; }

        public string CycloneDirection { get; set; }

        public string Rain { get; set; }

        public string Sunrise { get; set; }

        public string Sunset { get; set; }

        public bool Sucess { get; set; }

        public int? Humidity { get; set; }

        public bool CurrentWeather { get; set; }
        public string Moonrise { get; set; }
        public String WindSpeed { get; set; }
        public int? WindDirection { get; set; }
        public String WindDirectionMessage { get; set; }
        public String Moonset { get; set; }
        public int? Weather { get; set; }
        public int? Nebulosity { get; set; }
        public string TimeOfissueDate { get; set; }
        public string TimeOfissueTime { get; set; }
        public string ValidUptodate { get; set; }
        public string ValidUptotime { get; set; }
        public string RainFall { get; set; }
        public string MaximumTemp { get; set; }
        public string MinimumTemp { get; set; }
        public string ObservationDate { get; set; }
        public string MinimumDate { get; set; }
        public string MaximumDate { get; set; }
        public bool IsAWSStation { get; set; }
        public int CityWeatherStationId { get; set; }
        public string BackgroundImage { get; set; }
        public string DefaultBackgroundImageURl { get; set; }
        public Station Station { get; set; }
        #endregion

        #region Get/Set
        /// <summary>
        /// Initialized empty so the parameterless constructor yields usable collections; the main
        /// constructor swaps in the caller's.
        /// </summary>
        public ObservableCollection<WeatherForecastModel> WeatherForecastDataList { get; set; } = new ObservableCollection<WeatherForecastModel>();

        public ObservableCollection<DistrictWarningModel> WarningDataList { get; set; } = new ObservableCollection<DistrictWarningModel>();

        public ObservableCollection<WarningModel> WarningMessageList { get; set; } = new ObservableCollection<WarningModel>();

        public ObservableCollection<RadarInfoModel> RadarInfoList { get; set; } = new ObservableCollection<RadarInfoModel>();

        
        #endregion
    }

    /// <summary>
    /// Display form of one forecast day, built from a ForeCastWeatherViewModel.
    /// </summary>
    public class WeatherForecastModel : BaseModel
    {
        #region Private Variables
        private bool _isWeatherVisible;
        #endregion

        #region Public Properties
        public DateTime? WeatherDay { get; set; }

        public string WeatherDate { get; set; }

        public string WidgetWeatherDate { get; set; }

        public string CurrentWeather { get; set; }

        public int ImageNumber { get; set; }

        public string Climate { get; set; }

        public string TempMax { get; set; }

        public string TempMin { get; set; }
       

        /// <summary>
        /// Only this property goes through BaseModel's SetProperty; the others are plain
        /// auto-properties.
        /// </summary>
        public bool IsWeatherVisible
        {
            get { return _isWeatherVisible; }
            set
            {
                SetProperty(ref _isWeatherVisible, value);
            }

        }

        public string WeatherClimate { get; set; }

        #endregion

        #region Constructor

        public WeatherForecastModel(ForeCastWeatherViewModel foreCastWeatherViewModel, bool isvisible)
        {
            WeatherDay = foreCastWeatherViewModel.ForeCastDate;
            TempMax = foreCastWeatherViewModel.TempMax;
            TempMin = foreCastWeatherViewModel.TempMin;
            // The raw date is kept next to two formatted forms, and reading ForeCastDate.Value
            // throws when the date is null.
            WeatherDate = foreCastWeatherViewModel.ForeCastDate.Value.ToString(GlobalConstants.DateMonthYearDateTimeFormate, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
            WidgetWeatherDate = foreCastWeatherViewModel.ForeCastDate.Value.ToString(GlobalConstants.ShortMonthDateTimeFormat, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
            // Joins max and min with a slash: "34" and "26" give "34/26", and a null side becomes
            // empty, as in "/26".
            CurrentWeather = foreCastWeatherViewModel.TempMax + "/" + foreCastWeatherViewModel.TempMin;
            WeatherClimate = foreCastWeatherViewModel.ForeCast;
            this.IsWeatherVisible = isvisible;
            // The cast throws when ImageNo is null.
            this.ImageNumber = (int)foreCastWeatherViewModel.ImageNo;
        }
        #endregion
    }

    /// <summary>
    /// Display form of one district's warnings for a day, with the messages kept both joined into
    /// one string and as separate entries.
    /// </summary>
    public class DistrictWarningModel : BaseModel
    {
        #region Private Variables
        private bool _isWearningDataVisible;
        #endregion

        #region Public Properties
        public string WarningMessage { get; set; }

        public string ColorCode { get; set; }

        public string WarningDate { get; set; }

        public string District { get; set; }

        public DateTime DateTime { get; set; }

        public string Station { get; set; }

        public int? StationId { get; set; }

        public int? WarningId { get; set; }

        public bool IsWearningDataVisible
        {
            get { return _isWearningDataVisible; }
            set
            {
                SetProperty(ref _isWearningDataVisible, value);
            }

        }

        #endregion

        #region get/Set
        public ObservableCollection<DistrictWarningMessageList> WarningMessageList { get; set; } = new ObservableCollection<DistrictWarningMessageList>();

        #endregion

        #region Constructor

        public DistrictWarningModel(DistrictWarningViewModel districtWarningViewModel, bool visible)
        {
            StringBuilder sb = new StringBuilder();
            // Each message is followed by a period with no space, so "Heavy rain" and
            // "Thunderstorm" give "Heavy rain.Thunderstorm.". An empty list gives an empty string.
            districtWarningViewModel.DistrictWarningMessage.ForEach(s => { sb.Append(s.WarningMessage + "."); });
            WarningMessage = sb.ToString();
            ColorCode = districtWarningViewModel.ColorCode;
            // Throws when WarningDate is null, so the .Value read below is only reached when a
            // date is present.
            DateTime = (DateTime)districtWarningViewModel.WarningDate;
            WarningDate = districtWarningViewModel.WarningDate.Value.ToString(GlobalConstants.DateMonthYearDateTimeFormate, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
            District = districtWarningViewModel.District;
            Station = districtWarningViewModel.Station;
            StationId = districtWarningViewModel.StationId;
            IsWearningDataVisible = visible;
            // Adds one entry per message, in the list's order, to the empty collection created by
            // the initializer.
            foreach (var item in districtWarningViewModel.DistrictWarningMessage)
            {
                WarningMessageList.Add(new DistrictWarningMessageList(item));
            }
        }
        #endregion
    }

    public class DistrictWarningMessageList : BaseModel
    {
        public string WarningMessages { get; set; }
        public int WarningMessageId { get; set; }

        public DistrictWarningMessageList(DistrictWarningMessage districtWarningMessage)
        {
            // Throws when WarningId is null.
            WarningMessageId = (int)districtWarningMessage.WarningId;
            WarningMessages = districtWarningMessage.WarningMessage;
        }
    }

    public class WarningModel: BaseModel
    {
        public string DateTime { get; set; }
        public string ColorCode { get; set; }
        public int? StationId { get; set; }
        public string Station { get; set; }
        public string TimeofIssue { get; set; }
        public string ValidUpto { get; set; }
        public string Message { get; set; }
        public bool? IsWarningInForce { get; set; }

        public WarningModel(WarningViewModel warningViewModel)
        {
            // Throws when Station is null. ToUpper here uses the current culture, while the date
            // below is formatted in the preferred language and then uppercased.
            Station = warningViewModel.Station.ToUpper();
            DateTime = ((DateTime)warningViewModel.WarningDate).ToString(GlobalConstants.DateMonthYearDateTimeFormate, new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage)).ToUpper();
            ColorCode = warningViewModel.ColorCode;
            Message = warningViewModel.WarningMessage;
            TimeofIssue = warningViewModel.TimeOfIssue;
            // The flag is the inverse of IsNoWarning, so true means a warning is in force.
            IsWarningInForce = !warningViewModel.IsNoWarning;
            ValidUpto = warningViewModel.ValidUpTo;
        }
    }

    public class Station : BaseModel
    {
        public int? StationId { get; set; }
        public string StationName { get; set; }
        public Station() { }
    }

    public class RadarInfoModel : BaseModel
    {
        #region Private members for public properties

        private Xamarin.Forms.ImageSource _radarImageURL;

        private string _description;
        #endregion

        #region Public properties

        public int? Id { get; set; }

        public int? StationId { get; set; }
        public string StationName { get; set; }
        public string RadarStation { get; set; }
        public string Panels { get; set; }
        /// <summary>
        /// Raises the RadarImageURL change notification on every assignment, without checking
        /// whether the value changed. Description below works the same way.
        /// </summary>
        public Xamarin.Forms.ImageSource RadarImageURL { get => _radarImageURL;
            set
            {
                _radarImageURL = value;
                RaisePropertyChanged("RadarImageURL");
            }
        }
        public string Description { get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        public bool? IsDefault { get; set; }
        #endregion
        public RadarInfoModel(RadarInformationViewModel radarInformationViewModel)
        {
            this.StationName = radarInformationViewModel.StationName;
            // The Uri constructor throws on a null, relative or malformed address. With
            // CachingEnabled false, Xamarin.Forms fetches the image again instead of serving a
            // cached copy.
            this.RadarImageURL = new Xamarin.Forms.UriImageSource()
            {
                Uri = new System.Uri(radarInformationViewModel.RadarImageURL),
                CachingEnabled = false
            };
            this.RadarStation = radarInformationViewModel.RadarStation;
            this.StationId = radarInformationViewModel.StationId;
            this.IsDefault = radarInformationViewModel.IsDefault;
            this.Panels = radarInformationViewModel.Panels;
            this.Description = radarInformationViewModel.Description;
        }
    }
}
