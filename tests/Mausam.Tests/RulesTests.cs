/*
 * Checks the rules beneath the app's screens. Two converters map a station model's weather and
 * cloud codes to image names. The weather display model formats units and falls back to NA or --.
 * MausamServices returns result objects for a success, a refused request, no network and a stopped
 * server. The converter tests run without booting, while the model and service tests start the app
 * first. Each case table pairs inputs with the exact expected string, including the empty and
 * single-space strings returned for out-of-range or missing codes.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IO.Swagger.Model;
using Mausam.Mobile.Converters;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Xamarin.Essentials;
using Xunit;
using static Mausam.Mobile.GlobalHelpers.EnumHelpers;

namespace Mausam.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the image mappings, the display model's labels and the service
    /// error paths.
    /// </summary>
    public class RulesTests : PhoneTest
    {
        /// <summary>
        /// Builds a converter input that holds only the two codes and the AWS flag; every other
        /// member keeps its default.
        /// </summary>
        private static StateWeatherDataModel Codes(int? weather, int? cloud, bool aws = false)
        {
            return new StateWeatherDataModel { Weather = weather, Nebulosity = cloud, IsAWSStation = aws };
        }

        [Fact]
        public void BackgroundImageFollowsWeatherAndCloudCodes()
        {
            // Each case is a weather code, a cloud code and the expected image name. Cloud codes 9
            // and -1 give an empty string. A null in either code, or an unmapped weather code such
            // as 30 or 55, gives defaultImage.
            var converter = new BackgroundImageConverter();
            (int?, int?, string)[] cases =
            {
                (2, 0, "sunnyHot"), (0, 1, "sunnywithcloudy"), (2, 2, "sunnywithcloudy_2propostion"), (2, 3, "sunnywithcloudy_2propostion"),
                (2, 4, "sunnywithcloudy_3propostion"), (2, 5, "sunnywithcloudy_4propostion"), (2, 8, "sunnywithcloudy_4propostion"),
                (2, 9, ""), (2, -1, ""), (3, 0, "sunnyHot"), (4, 0, "haze_6"), (33, 5, "dustwhirls_12"), (62, 5, "rain_16"),
                (30, 5, "defaultImage"), (55, 5, "defaultImage"), (99, 5, "lightening_45"), (null, 0, "defaultImage"), (2, null, "defaultImage"),
            };
            foreach (var (weather, cloud, image) in cases)
            {
                Assert.Equal(image, converter.Convert(Codes(weather, cloud), typeof(string), null, null));
            }
            // An AWS station gives defaultImage even with codes 2 and 0, which otherwise map to
            // sunnyHot, and so does a value that is not a StateWeatherDataModel.
            Assert.Equal("defaultImage", converter.Convert(Codes(2, 0, aws: true), typeof(string), null, null));
            Assert.Equal("defaultImage", converter.Convert("sunny", typeof(string), null, null));
        }

        [Fact]
        public void CurrentWeatherIconFollowsWeatherAndCloudCodes()
        {
            // Unlike the background converter, a missing code gives a single space here, and so
            // does weather code 63, while cloud code 9 still gives an empty string.
            var converter = new CurrentWeatherImageConverter();
            (int?, int?, string)[] cases =
            {
                (2, 0, "currentweather_NW0"), (2, 1, "currentweather_0"), (2, 3, "currentweather_01"), (2, 4, "currentweather_02"),
                (2, 8, "currentweather_03"), (2, 9, ""), (3, 0, "currentweather_NW0"), (4, 0, "currentweather_4"), (31, 0, "currentweather_07"),
                (44, 0, "currentweather_44"), (45, 0, "currentweather_28"), (81, 0, "currentweather_65"), (63, 0, " "),
                (97, 0, "currentweather_27"), (98, 0, "currentweather_98"), (null, 0, " "), (2, null, " "),
            };
            foreach (var (weather, cloud, icon) in cases)
            {
                Assert.Equal(icon, converter.Convert(Codes(weather, cloud), typeof(string), null, null));
            }
            // An AWS station and a null value give a single space as well.
            Assert.Equal(" ", converter.Convert(Codes(2, 0, aws: true), typeof(string), null, null));
            Assert.Equal(" ", converter.Convert(null, typeof(string), null, null));
        }

        [Fact]
        public void WeatherModelShowsUnitsOrNaAndEmptyDataLabels()
        {
            Boot();
            // Builds a display model from one current-weather record and one city record, both for
            // station 1, plus a Station with id 7; the other sources are null.
            StateWeatherDataModel Model(double? temp, int? humidity, string sunRise, string max, double? rainfall) => new StateWeatherDataModel(
                new CurrentWeatherViewModel
                {
                    StationId = 1, IsAWSStation = false, WeatherDate = new DateTime(2024, 3, 5, 8, 30, 0), Temp = temp, Humidity = humidity,
                    SunRise = sunRise, SunSet = "18:40", WindSpeed = "12",
                },
                null, null, null, new CityWeatherViewModel { StationId = 1, Max = max, Min = "26.2", Rainfall = rainfall },
                null, "default.png", new Station { StationId = 7 });

            var shown = Model(33.6, 60, "06:10", "39.8", 12.5);
            Assert.Equal(("33.6°C", "60%", "06:10", "39.8°C", "12.5 mm"), (shown.WeatherDegress, shown.DropPercentage, shown.Sunrise, shown.MaximumTemp, shown.RainFall));
            // Wind speed keeps a trailing space, wind direction shows NA, and moonrise shows --
            // when absent. StationId is 7, taken from the Station argument rather than from the
            // records' 1.
            Assert.Equal(("12 ", "NA", "--", 7), (shown.WindSpeed, shown.WindDirectionMessage, shown.Moonrise, shown.StationId));

            // A temperature of 0, a null humidity or rainfall, and an empty sunrise or max all
            // show as NA or --, while the present min of 26.2 still gets its unit.
            var missing = Model(0, null, "", "", null);
            Assert.Equal(("NA", "NA", "--", "NA", "26.2°C", "NA"),
                (missing.WeatherDegress, missing.DropPercentage, missing.Sunrise, missing.MaximumTemp, missing.MinimumTemp, missing.RainFall));

            // With no records at all, CurrentWeather is false and every field falls back to NA or
            // --, but the default background image passed in is kept.
            var none = new StateWeatherDataModel(null, null, null, null, null, null, "default.png", new Station { StationId = 7 });
            Assert.False(none.CurrentWeather);
            Assert.Equal("default.png", none.DefaultBackgroundImageURl);
            Assert.Equal(("NA", "NA", "NA", "--", "--", "NA", "NA", "NA"), (none.WeatherDegress, none.DropPercentage, none.WindDirectionMessage,
                none.Sunrise, none.Moonset, none.MaximumTemp, none.MinimumTemp, none.RainFall));
        }

        [Fact]
        public async Task ServiceCallsReportOfflineServerErrorsAndFailures()
        {
            Boot();
            var services = new MausamServices();

            // Coordinates go in as strings. Below, a latitude of 91 is refused by the server,
            // whose message comes back as ErrorMessage with no Result.
            var ok = await services.CurrentLocationData("28.6", "77.2");
            Assert.True(ok.IsSuccess);
            Assert.Equal("New Delhi", ok.Result.WeatherState);

            var refused = await services.CurrentLocationData("91", "77.2");
            Assert.False(refused.IsSuccess);
            Assert.Null(refused.Result);
            Assert.StartsWith("Invalid coordinates", refused.ErrorMessage);

            // Offline, the call reports the NoNetwork code and its fixed message.
            DeviceState.Online = false;
            var offline = await services.CurrentLocationData("28.6", "77.2");
            Assert.False(offline.IsSuccess);
            Assert.Equal(ErrorCodes.NoNetwork, offline.ErrorCodes);
            Assert.Equal("No network connection. Please try again later.", offline.ErrorMessage);

            DeviceState.Online = true;
            // A stopped server fails differently from no network: it gives some other error code
            // and a non-empty message.
            await Server.StopAsync();
            var down = await services.GetAppVersionAsync("en-US");
            Assert.False(down.IsSuccess);
            Assert.Null(down.Result);
            Assert.NotEqual(ErrorCodes.NoNetwork, down.ErrorCodes);
            Assert.False(string.IsNullOrEmpty(down.ErrorMessage));
        }
    }
}
