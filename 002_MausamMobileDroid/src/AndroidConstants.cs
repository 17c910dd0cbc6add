/*
 * Holds app-wide settings for the Android project: server addresses, the API base URL, language
 * codes, the local database file name and the date format strings used to display times.
 */
namespace Mausam.Mobile.Droid
{
    public static class AndroidConstants
    {
        public const string ProductionURL = "https://forecast.example:8444";
        public const string DevelopeURL = "http://203.0.113.42:84";
        /// <summary>
        /// Base for API calls; it is ProductionURL (or the MAUSAM_API_URL setting) followed by "/api/".
        /// </summary>
        public static string BaseUrl = System.Environment.GetEnvironmentVariable("MAUSAM_API_URL") is string url ? url + "/api/" : ProductionURL + "/api/";
        public static string HindiLanguageShortCode = "hi-IN";
        public static string EnglishLanguageShortCode = "en-IN";
        /// <summary>
        /// Starts empty, so neither language code is selected by default.
        /// </summary>
        public static string SelectedLanguage = "";
        public static string DbName = "Mausam.db3";
        public static string DateMonthYearDateTimeFormate = "dd MMMM yyyy";
        public static string ShortMonthDateTimeFormat = "dd MMM yyyy";
        public static string HoursMinuteMeridiamFormat = "hh:mm tt";
        /// <summary>
        /// Quoting the slash keeps it literal instead of using the culture's date separator; 5
        /// March at 14:30 gives 05/03 02:30 followed by the PM designator.
        /// </summary>
        public static string TotalDateTimeFormat = "dd'/'MM hh:mm tt";
    }
}
