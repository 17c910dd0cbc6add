/*
 * Holds app-wide settings in one static class. The const members cover navigation keys and
 * resource names, and the mutable static fields let any code read or write shared state such as
 * location, language, device and token values. The base API address comes from an environment
 * variable when one is set. The format strings are .NET custom date patterns, which the models
 * apply with the user's culture.
 */
namespace Mausam.Mobile.GlobalHelpers
{
    public static class GlobalConstants
    {
        #region Public Properties

        internal const string NavigationRoot = "index";
        internal const string NavigationBasePage = "basepage";
        internal const string NavigationMainPage = "mainpage";
        public const string AppNamespace = "Mausam.Mobile.Effects";

        public static bool Offline = false;
        public const string LanguageResourceId = "Mausam.Mobile.Translations.AppResources";
        /// <summary>
        /// DeviceId has no initializer, so it is null until assigned.
        /// </summary>
        public static string DeviceId;
        /// <summary>
        /// These are kept as strings, separate from the double Latitude and Longitude fields below,
        /// and nothing in this class keeps the two pairs in step.
        /// </summary>
        public static string LongitudeValue, LatitudeValue;
        public static bool NearestDataForLanguage = false;
        public const string Notification = "isFromNotification";
        public const string GetToken = "getToken";
        public const string LongClickEffect = "Invoking long click command";
        public const string RefreshLayout = "RefreshLayout";
        public const string NavigationFavouriteDetail = "NavigationFavouriteDetail";
        public const string NavigationWarning = "NavigationFavouriteDetail";

        public const string ProductionURL = "https://weather-api.example:8444";
        
        public const string DevelopeURL = "http://203.0.113.42:84";

        public const EnumHelpers.BuildTpes CurrentBuildFor = EnumHelpers.BuildTpes.Production;

        /// <summary>
        /// The MAUSAM_API_URL environment variable when set, else the production literal.
        /// </summary>
        public static string CurrentBuildURL => System.Environment.GetEnvironmentVariable("MAUSAM_API_URL") ?? ProductionURL;
        public const int ServerTimeout = 150;

        public static double Latitude;
        public static double Longitude;

        public static bool NearestDataChecking = false;
        public static bool Languagechanged = false;

        #endregion

        #region Internals
        internal static string NavigationMasterPage = "masterpage";
        internal static string NavigationCycloneWebViewPage = "cycloneWebViewPage";
        internal static string NavigationCycloneInformationPage = "cycloneInformationPage";
        internal static string NavigationBulletinPage = "nationalBulletinPage";
        internal static string NavigationDailyWeatherPopupPage = "dailyweatherpage";
        internal static string NavigationRadarDetailsPopupPage = "dailyradarpage";
        internal static string SearchLocationPopupPage = "searchLocationPopupPage";
        #endregion

        #region Public variable

        /// <summary>
        /// These start empty and are filled at runtime, so code that reads them before then gets an
        /// empty string, not null.
        /// </summary>
        public static string CurrentLanguage = "";

        public static string CustomLoaderPopupPage = "customLoaderPopupPage";
        public static string LanguageCode = "";
        public static string EffectName = "LongPressedEffect";
        public static string EntryEffectName = "EntryEffect";
        public static string ToolTipEffectName = "ToolTipEffect";

        public static string MausamFolderName = "Mausam Downloads";

        /// <summary>
        /// Culture names in language-region form, usable with CultureInfo.
        /// </summary>
        public static string HindiLanguageShortCode = "hi-IN";
        public static string EnglishLanguageShortCode = "en-IN";

        /// <summary>
        /// dd gives a two-digit day, MMMM the full month name, MMM its abbreviation and yyyy four
        /// digits. Month names come out in the formatting culture's language.
        /// </summary>
        public static string DateMonthYearDateTimeFormate = "dd MMMM yyyy";
        public static string ShortMonthDateTimeFormat = "dd MMM yyyy";
        /// <summary>
        /// Joins date and time with a comma and no space, using a 12-hour clock (hh) and the
        /// culture's AM/PM designator (tt).
        /// </summary>
        public static string TotalDateTimeFormat = "dd MMMM yyyy,hh:mm tt";
        public static string HoursMinuteMeridiamFormat = "hh:mm tt";

        public static string FCMToken = "";
        public static string DbName = "Mausam.db3";

        public static string NoLocationResponseText = "No Interested Location Found!";

        public static string MessageString = "receive";

        /// <summary>
        /// Read from the resources once, when the class is first initialized, so it stays in the
        /// culture that was active then even if the language changes later.
        /// </summary>
        public static string DeviceNotSupportMessage = Translations.AppResources.Label_UnsupportedMsg;
        public static string GooglePlayServiceAvailbelMessage = "Google Play Services are available.";

        public static long UpdateMilliSeconds = 6000;

        public static bool IsAppRunning = false;
        public static bool IsSingleClick = false;
        public static bool IsResumedFromSettings = false;
        public static bool IsFromCyclone = false;


        /// <summary>
        /// 300 seconds is five minutes.
        /// </summary>
        public static int BackgroundRefreshTime = 300; // in seconds

        public static string GooglePlayStoreUrl = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID&hl=en_IN";
        public static string AppleAppStoreUrl = "https://apps.apple.com/in/app/mausam/YOUR_APP_STORE_ID";
        #endregion

        #region Public Constants


        public static string CycloneUrl = "https://cyclone-maps.example/dwr_img/GIS/mausam.html";

        public static string CycloneInfoUrl = "https://cyclone-maps.example/dwr_img/GIS/legend/next.png";
        #endregion
    }
}
