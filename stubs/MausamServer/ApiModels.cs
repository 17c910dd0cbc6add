// Stand-in for the weather API server: the answer shapes of shared/API.md (names as in IO.Swagger.Model).
using System;
using System.Collections.Generic;

namespace MausamServer
{
    /// <summary>
    /// The envelope of every answer: a request the server cannot answer has IsSuccessful false,
    /// ErrorMessage set and Data null.
    /// </summary>
    public record ResultClient<T>(bool? IsSuccessful, string SuccessMessage, string ErrorMessage, T Data)
    {
        public static ResultClient<T> Ok(T data, string message = null) => new ResultClient<T>(true, message, null, data);

        public static ResultClient<T> Fail(string error) => new ResultClient<T>(false, null, error, default);
    }

    public record StationViewModel(int? StationId, string Station, string StationRegional, string Longitude, string Lattitude);

    public record CurrentWeatherViewModel(int? StationId, string Station, DateTime? WeatherDate, double? Temp, int? Humidity, int? Weather,
        int? Nebulosity, string WindSpeed, int? WindDirection, string WindDirectionMessage, string BackGroundImage, bool? IsAWSStation,
        string SunRise, string SunSet, string MoonRise, string MoonSet);

    public record CityWeatherViewModel(int? StationId, string Station, string Max, string Min, DateTime? MaxTempDate, DateTime? MinTempDate, double? Rainfall);

    public record ForeCastWeatherViewModel(int? StationId, string Station, DateTime? ForeCastDate, string TempMax, string TempMin, string ForeCast, int? ImageNo);

    public record DistrictWarningMessage(int? WarningId, string WarningMessage);

    public record DistrictWarningViewModel(int? StationId, string Station, string District, string ColorCode, DateTime? WarningDate,
        List<DistrictWarningMessage> DistrictWarningMessage);

    public record WarningViewModel(int? StationId, string Station, string WarningMessage, string TimeOfIssue, string ValidUpTo, string ColorCode,
        DateTime? WarningDate, bool? IsNoWarning);

    public record RadarInformationViewModel(int? StationId, string StationName, string RadarStation, string Panels, string RadarImageURL,
        string Description, bool? IsDefault);

    public record WeatherInfomationViewModel(StationViewModel Station, CurrentWeatherViewModel CurrentWeather, CityWeatherViewModel CityWeather,
        List<ForeCastWeatherViewModel> ForeCastWeather, List<DistrictWarningViewModel> DistrictWarnings, List<WarningViewModel> Warnings,
        List<RadarInformationViewModel> RadarInformation, string DefaultBackGroundImageURL);

    public record AppVersionDetailsViewModel(int? Id, string AndroidReleaseVersion, DateTime? AndroidReleaseDate, string IPhoneReleaseVersion,
        DateTime? IPhoneReleaseDate, bool? IsForceUpdate);

    public record MobileTokenCreateViewModel(string DeviceId, string Token);

    public record UserInterstedLocationViewModel(int? StationId, string Station, float? Longitude, float? Lattitude);

    public record CycloneInfoObject(int? Id, string Title, string ImageURL, DateTime? IssueDate);

    /// <summary>The cyclone bulletins by category, the shape the app reads as BulletinData.</summary>
    public record BulletinData(List<CycloneInfoObject> TropicalWeatherOutlooks, List<CycloneInfoObject> NationalBulletins,
        List<CycloneInfoObject> HourlyBulletins, List<CycloneInfoObject> TrackOfCyclonicDisturbances, List<CycloneInfoObject> WindWarnings,
        List<CycloneInfoObject> StromSurgeWarnings);
}
