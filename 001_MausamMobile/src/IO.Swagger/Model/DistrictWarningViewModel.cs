/*
 * The warnings of one district: a colour code and a date, with its messages.
 */
using System;
using System.Collections.Generic;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The warnings of one district.
    /// </summary>
    public class DistrictWarningViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public string District { get; set; }
        public string ColorCode { get; set; }
        public DateTime? WarningDate { get; set; }
        /// <summary>
        /// This list may be null, so check it before looping over it.
        /// </summary>
        public List<DistrictWarningMessage> DistrictWarningMessage { get; set; }
    }
}
