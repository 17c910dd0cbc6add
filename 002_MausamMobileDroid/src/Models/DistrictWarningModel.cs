/*
 * Converts warning records from the weather service into display models whose fields are
 * ready-made strings. DistrictWarningModel merges a district's message lines into one sentence and
 * formats its date in the culture named by AndroidConstants.SelectedLanguage, keeping the
 * unformatted DateTime beside the text. WarningModel formats a station warning's date the same way
 * and copies its text fields as they arrive. Both constructors read WarningDate.Value, so a record
 * without a date throws InvalidOperationException, and SelectedLanguage must hold a culture name
 * the platform accepts when they run.
 */
using Mausam.Mobile.Droid.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Graphics;

namespace Mausam.Mobile.Droid.Models
{
    public class DistrictWarningModel
    {
        public string WarningMessage { get; set; }
        public string ColorCode { get; set; }
        public string WarningDate { get; set; }
        public string District { get; set; }
        public DateTime DateTime { get; set; }
        public string Station { get; set; }
        public int? StationId { get; set; }
        private bool _isWearningDataVisible;
        public bool IsWearningDataVisible { get; set; }

        /// <summary>
        /// When the message list is null, WarningMessage stays null but the other fields are still
        /// copied; the visible flag is stored as given.
        /// </summary>
        public DistrictWarningModel(DistrictWarningViewModel districtWarningViewModel, bool visible)
        {
            if (districtWarningViewModel?.WarningMessage != null)
            {
                // Entries that are blank after trimming are dropped and the rest joined with ", ".
                // Trailing commas and spaces are then cut and a full stop added: ["Heavy rain", "
                // ", "Hail,"] becomes "Heavy rain, Hail.". An empty list yields just ".".
                WarningMessage = string.Join(", ", districtWarningViewModel?.WarningMessage?.Where(x => x.Trim() != string.Empty).Select(x => x.ToString()))
                    .TrimEnd(',', ' ') + ".";
            }
            ColorCode = districtWarningViewModel.ColorCode;
            // DateTime keeps the raw value, while WarningDate holds the localized text of the same
            // moment.
            DateTime = districtWarningViewModel.WarningDate.Value;
            WarningDate = districtWarningViewModel.WarningDate.Value.ToString(AndroidConstants.DateMonthYearDateTimeFormate, new System.Globalization.CultureInfo(AndroidConstants.SelectedLanguage));
            District = districtWarningViewModel.District;
            Station = districtWarningViewModel.Station;
            StationId = districtWarningViewModel.StationId;
            IsWearningDataVisible = visible;
        }
    }

    /// <summary>
    /// Service shape of a district warning; its message arrives as a list of lines that
    /// DistrictWarningModel joins.
    /// </summary>
    public class DistrictWarningViewModel
    {
        public List<string> WarningMessage { get; set; }
        public string ColorCode { get; set; }
        public DateTime? WarningDate { get; set; }
        public string District { get; set; }
        public string Station { get; set; }
        public int? StationId { get; set; }
        public bool? IsNoWarning { get; set; }
    }

    public class WarningModel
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
            Station = warningViewModel.Station;
            DateTime = warningViewModel.WarningDate.Value.ToString(AndroidConstants.DateMonthYearDateTimeFormate, new System.Globalization.CultureInfo(AndroidConstants.SelectedLanguage));
            ColorCode = warningViewModel.ColorCode;
            Message = warningViewModel.WarningMessage;
            TimeofIssue = warningViewModel.TimeOfIssue;
            // Inverts IsNoWarning, so IsWarningInForce is true when a warning exists; a null
            // IsNoWarning stays null.
            IsWarningInForce = !warningViewModel.IsNoWarning;
            ValidUpto = warningViewModel.ValidUpTo;
        }
    }
    public class WarningViewModel
    {
        public string WarningMessage { get; set; }
        public string TimeOfIssue { get; set; }
        public string ValidUpTo { get; set; }
        public string ColorCode { get; set; }
        public DateTime? WarningDate { get; set; }
        public string Station { get; set; }
        public string StationId { get; set; }
        public bool? IsNoWarning { get; set; }
    }
}
