/*
 * Holds a bulletin reply. BulletinData groups six lists of CycloneInfoObject, one per bulletin
 * kind, and BulletinResponse wraps one BulletinData with message fields and a success flag.
 * Neither class checks anything, so every value is exactly what the caller sets.
 */
using System;
using System.Collections.Generic;
using SQLite;
using IO.Swagger.Model;

namespace Mausam.Mobile.Models
{
    public class BulletinData
    {
        public List<CycloneInfoObject> TropicalWeatherOutlooks
        {
            set;
            get;
        }
        public List<CycloneInfoObject> NationalBulletins
        {
            set;
            get;
        }
        public List<CycloneInfoObject> HourlyBulletins
        {
            set;
            get;
        }
        public List<CycloneInfoObject> TrackOfCyclonicDisturbances
        {
            set;
            get;
        }
        public List<CycloneInfoObject> WindWarnings
        {
            set;
            get;
        }

        public List<CycloneInfoObject> StromSurgeWarnings
        {
            set;
            get;
        }

        /// <summary>
        /// The parameter order differs from the property order: national, hourly,
        /// StromSurgeWarnings, track, outlook, wind. All six parameters share one type, so a
        /// positional swap still compiles; a null list is stored as given.
        /// </summary>
        public BulletinData(List<CycloneInfoObject> nationalBulletins, List<CycloneInfoObject> hourlyBulletins, List<CycloneInfoObject> stromSurgeWarnings, List<CycloneInfoObject> trackOfCyclonicDisturbances, List<CycloneInfoObject> tropicalWeatherOutlooks, List<CycloneInfoObject> windWarnings)
        {
            this.NationalBulletins = nationalBulletins;
            this.TropicalWeatherOutlooks = tropicalWeatherOutlooks;
            this.HourlyBulletins = hourlyBulletins;
            this.TrackOfCyclonicDisturbances = trackOfCyclonicDisturbances;
            this.WindWarnings = windWarnings;
            this.StromSurgeWarnings = stromSurgeWarnings;
        }
    }

    /// <summary>
    /// SuccessMessage and ErrorMessage are typed Object, so readers must cast them or call ToString
    /// before using them as text.
    /// </summary>
    public class BulletinResponse
    {
        public BulletinData Data
        {
            set;
            get;
        }
        public Object SuccessMessage
        {
            set;
            get;
        }
        public Object ErrorMessage
        {
            set;
            get;
        }
        public Boolean IsSuccessful
        {
            set;
            get;
        }
    }


}
