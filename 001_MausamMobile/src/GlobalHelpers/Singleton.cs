/*
 * Holds one shared instance that caches the user details and location data read from the local
 * database, and writes each back whenever it is assigned. The constructor creates one DB service
 * per model first. It then loads the first stored record of each model through the property
 * setters. Search locations are kept in memory only.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Database;
using Xamarin.Essentials;
using static Mausam.Mobile.GlobalHelpers.EnumHelpers;

namespace Mausam.Mobile.GlobalHelpers
{
    // Restricting Object creation in one time.
    public class Singleton
    {
        /// <summary>
        /// Both providers are assigned in the constructor before either model property is set. The
        /// setters call them, so that order must stay.
        /// </summary>
        private IDBService<UserDetailsModel> userDetailsProvider;
        private IDBService<LocationsData> locationDataProvider;
        private static Singleton _instanace;

        /// <summary>
        /// Restrinting only one instanace.
        /// </summary>
        public static Singleton Instanance
        {
            get
            {
                // The instance is created on first access, and later reads return the same object.
                if (_instanace == null)
                {
                    _instanace = new Singleton();
                }
                return _instanace;
            }
        }

        private UserDetailsModel userDetailsModel;
        /// <summary>
        /// If setting updating auto save user details in DB.
        /// </summary>
        public UserDetailsModel UserDetailsModel
        {
            get
            {
                return userDetailsModel;
            }
            set
            {
                userDetailsModel = value;
                // DeleteAll is called on every assignment, null included, and only a non-null
                // value is then inserted.
                userDetailsProvider.DeleteAll();
                if (value != null)
                {
                    userDetailsProvider.Insert(value);
                }
            }
        }

        private LocationsData _locationDataModel;
        /// <summary>
        /// If setting updating auto save locations details in DB.
        /// </summary>
        public LocationsData LocationDataModel
        {
            get
            {
                return _locationDataModel;
            }
            set
            {
                _locationDataModel = value;
                // Uses the same delete-then-insert steps as UserDetailsModel, applied through the
                // location provider.
                locationDataProvider.DeleteAll();
                if (value != null)
                {
                    locationDataProvider.Insert(value);
                }
            }
        }

        private ObservableCollection<LocationModel> _searchLocationsList;
        /// <summary>
        /// Get and Set search locations.
        /// </summary>
        public ObservableCollection<LocationModel> SearchLocationsList
        {
            get
            {
                return _searchLocationsList;
            }
            set
            {
                // Unlike the two properties above, this setter makes no DB call, so the list is
                // not persisted.
                _searchLocationsList = value;
            }
        }

        public Singleton()
        {
            try
            {
                userDetailsProvider = new DBServices<UserDetailsModel>();
                locationDataProvider = new DBServices<LocationsData>();
                // Assigning through the property runs its setter, so the record just read is
                // deleted and inserted again. An empty table gives null, and then only DeleteAll
                // runs.
                UserDetailsModel = userDetailsProvider.Get().FirstOrDefault();
                LocationDataModel = locationDataProvider.Get().FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the instance keeps whatever was set
                // before the failure. For example, LocationDataModel stays null if the location
                // read threw.
                ErrorHelper.Write(ex);
            }
        }
    }
}
