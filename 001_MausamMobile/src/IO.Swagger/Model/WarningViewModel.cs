/*
 * The warning at one station. Its issue and validity times are kept as strings.
 */
using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The warning in force at a station.
    /// </summary>
    public class WarningViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public string WarningMessage { get; set; }
        public string TimeOfIssue { get; set; }
        public string ValidUpTo { get; set; }
        public string ColorCode { get; set; }
        public DateTime? WarningDate { get; set; }
        /// <summary>
        /// Nullable, so null means neither warning nor no warning.
        /// </summary>
        public bool? IsNoWarning { get; set; }
    }
}
