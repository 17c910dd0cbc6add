/*
 * Holds the release versions and dates for the Android and iPhone apps, plus whether an update is
 * forced, as filled by GetAppVersionAsync from the server reply.
 */
using System;

namespace Mausam.Mobile.Models
{
    public class WeatherAppVersionModel : BaseModel
    {
        /// <summary>
        /// The iPhone parameters fill the IPhone properties; all values are nullable as the server
        /// may omit them.
        /// </summary>
        public WeatherAppVersionModel(int? id, string androidReleaseVersion, DateTime? androidReleaseDate, string iPhoneReleaseVersion, DateTime? iPhoneReleaseDate, bool? isForceUpdate)
        {
            Id = id;
            AndroidReleaseVersion = androidReleaseVersion;
            AndroidReleaseDate = androidReleaseDate;
            IPhoneReleaseVersion = iPhoneReleaseVersion;
            IPhoneReleaseDate = iPhoneReleaseDate;
            IsForceUpdate = isForceUpdate;
        }

        public int? Id { get; set; }
        public string AndroidReleaseVersion { get; set; }
        public DateTime? AndroidReleaseDate { get; set; }
        public string IPhoneReleaseVersion { get; set; }
        public DateTime? IPhoneReleaseDate { get; set; }
        /// <summary>
        /// IsForceUpdate stays nullable, so readers must decide how to treat null; the constructor
        /// copies it unchanged.
        /// </summary>
        public bool? IsForceUpdate { get; set; }
    }
}
