/*
 * A generic answer envelope, with one closed subclass for each payload. The API classes name these
 * subclasses as the types they deserialise into.
 */
using System.Collections.Generic;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Envelope of every answer; Data is null when IsSuccessful is false.
    /// </summary>
    public class ResultClient<T>
    {
        /// <summary>
        /// Nullable, so a flag missing from the JSON reads as null and not as false.
        /// </summary>
        public bool? IsSuccessful { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        public T Data { get; set; }
    }

    /// <summary>
    /// Here Data is a plain string. The user calls return this type.
    /// </summary>
    public class ResultClientOfString : ResultClient<string>
    {
    }

    public class ResultClientOfWeatherInfomationViewModel : ResultClient<WeatherInfomationViewModel>
    {
    }

    public class ResultClientOfListOfStationViewModel : ResultClient<List<StationViewModel>>
    {
    }

    public class ResultClientOfAppVersionDetailsViewModel : ResultClient<AppVersionDetailsViewModel>
    {
    }

    public class ResultClientOfListOfUserInterstedLocationViewModel : ResultClient<List<UserInterstedLocationViewModel>>
    {
    }
}
