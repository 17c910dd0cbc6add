/*
 * Maps a StateWeatherDataModel to the name of a home-page background picture, using its Weather
 * code and its Nebulosity code. A value gets a mapped picture only when it is a model with both
 * codes set and it is not an AWS station. For those values, weather codes up to 3 are graded by
 * the cloud code, and higher codes are matched against lists of codes in a fixed order. Null,
 * other types, missing codes, AWS stations and unlisted codes all end with "defaultImage". The
 * converter works one way only.
 */
using System;
using Mausam.Mobile.Models;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Binding background image to Control with Data Model.
    /// </summary>
    public class BackgroundImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converts the Data Model image to API response image for Home pages background and weather icon.
            if (value is StateWeatherDataModel viewModel && viewModel.Weather.HasValue && viewModel.Nebulosity.HasValue)
            {
                // The pattern match above only succeeds when both nullable codes have values, so
                // reading .Value here cannot throw.
                int weatherId = viewModel.Weather.Value;
                int cloudId = viewModel.Nebulosity.Value;
                // AWS stations skip every mapping and take the else branch, which returns
                // "defaultImage" whatever their codes are.
                if (!viewModel.IsAWSStation)
                {
                    // Weather codes up to 3 pick a sunny picture graded by the cloud code. For
                    // example, cloud 0 gives "sunnyHot" and cloud 2 or 3 gives
                    // "sunnywithcloudy_2propostion".
                    if (weatherId <= 3)
                    {
                        // The test above is only weatherId <= 3, so negative weather codes also
                        // take this cloud-graded path.
                        if (cloudId == 0)
                        {
                            return "sunnyHot";
                        }
                        else if (cloudId == 1)
                        {
                            return "sunnywithcloudy";
                        }
                        else if (cloudId == 2 || cloudId == 3)
                        {
                            return "sunnywithcloudy_2propostion";
                        }
                        else if (cloudId == 4)
                        {
                            return "sunnywithcloudy_3propostion";
                        }
                        else if (cloudId == 5 || cloudId == 6 || cloudId == 7 || cloudId == 8)
                        {
                            return "sunnywithcloudy_4propostion";
                        }
                        else
                        {
                            // Only cloud codes outside 0 to 8 reach this branch. For example,
                            // weather 2 with cloud 9 returns an empty string, not "defaultImage".
                            return "";
                        }
                    }
                    else if (weatherId > 3)
                    {
                        // Once the <= 3 case is skipped, the weatherId > 3 test always holds.
                        // Lists are tried top to bottom and the first one containing the code
                        // decides. Codes in none of the lists, such as 30, 40 to 49, 55 or 65,
                        // leave this chain without returning and reach the final "defaultImage"
                        // return.
                        if (weatherId == 4 || weatherId == 5)
                        {
                            return "haze_6";
                        }
                        else if (weatherId == 6 || weatherId == 7)
                        {
                            return "dust_9";
                        }
                        else if (weatherId == 8 || weatherId == 9 || weatherId == 34 || weatherId == 33 || weatherId == 35)
                        {
                            return "dustwhirls_12";
                        }
                        else if (weatherId == 10 || weatherId == 11 || weatherId == 12 || weatherId == 28 )
                        {
                            return "fog_14";
                        }
                        else if (weatherId == 15 || weatherId == 16 || weatherId == 21 || weatherId == 14 || weatherId == 60 || weatherId == 61 || weatherId == 62 || weatherId == 64)
                        {
                            // Codes 60, 61, 62 and 64 share this picture with 14 to 16 and 21, so
                            // 64 returns "rain_16". Code 63 matches no list and falls back to
                            // "defaultImage".
                            return "rain_16";
                        }
                        else if (weatherId == 20 || weatherId == 24 || weatherId == 50 || weatherId == 51 || weatherId == 52 || weatherId == 53 ||
                            weatherId == 54 || weatherId == 56 || weatherId == 57)
                        {
                            return "drizzle_22";
                        }
                        else if (weatherId == 18 || weatherId == 19)
                        {
                            return "funnelcloudasTornadwaterspout_24";
                        }
                        else if (weatherId == 22 || weatherId == 36 || weatherId == 37 || weatherId == 38 || weatherId == 39)
                        {
                            return "snow_27";
                        }
                        else if (weatherId == 70 || weatherId == 71 || weatherId == 72 || weatherId == 73 || weatherId == 69 ||
                            weatherId == 74 || weatherId == 75 || weatherId == 77 || weatherId == 85 || weatherId == 86 || weatherId == 78)
                        {
                            return "slightintermittentsnowflakes_29";
                        }
                        else if (weatherId == 23 || weatherId == 25 || weatherId == 87 || weatherId == 88)
                        {
                            return "rainandsnowicepellets_32";
                        }
                        else if (weatherId == 27 || weatherId == 89 || weatherId == 90)
                        {
                            return "hailHailraininshoweryform_34";
                        }
                        else if (weatherId == 26 || weatherId == 83 || weatherId == 84 || weatherId == 68)
                        {
                            return "rainandshow_37";
                        }
                        else if (weatherId == 76 || weatherId == 79)
                        {
                            return "icepellets_39";
                        }
                        else if (weatherId == 91 || weatherId == 92 || weatherId == 93 || weatherId == 94)
                        {
                            return "rainandthunderstorm_43";
                        }
                        else if (weatherId == 13 || weatherId == 17 || weatherId == 95 || weatherId == 96 || weatherId == 97 ||
                            weatherId == 98 || weatherId == 99 || weatherId == 29)
                        {
                            return "lightening_45";
                        }
                    }
                }
                else
                {
                    return "defaultImage";
                }
            }
            // Reached for null, a value of another type, a missing Weather or Nebulosity, and any
            // code above 3 that no list holds.
            return "defaultImage";
        }

        /// <summary>
        /// Throws on every call, so this converter can only serve bindings that never write back to
        /// the source, such as OneWay bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
