/*
 * Release data for each platform, read from Weather/GetAppVersion.
 */
using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The released app versions.
    /// </summary>
    public class AppVersionDetailsViewModel
    {
        public int? Id { get; set; }
        public string AndroidReleaseVersion { get; set; }
        public DateTime? AndroidReleaseDate { get; set; }
        public string IPhoneReleaseVersion { get; set; }
        public DateTime? IPhoneReleaseDate { get; set; }
        /// <summary>
        /// Nullable, so a missing flag stays null rather than turning into false.
        /// </summary>
        public bool? IsForceUpdate { get; set; }
    }
}
