/*
 * Maps a StateWeatherDataModel to a current-weather icon name. The checks are the same as in
 * BackgroundImageConverter: both codes must be set and the station must not be AWS. The split is
 * finer here, though, with many weather codes above 3 getting their own icon or a small group.
 * Cloud codes 0 to 8 grade the icons for weather codes up to 3. Results are plain strings, and the
 * converter is one-way because ConvertBack throws.
 */
using System;
using Mausam.Mobile.Models;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Binding Api resposne Weather ID to Weather icons.
    /// </summary>
    public class CurrentWeatherImageConverter : IValueConverter
    {
        /// <summary>
        /// Returns a weather icon name. Unlike BackgroundImageConverter, the fallback here is a
        /// single space " ", not "defaultImage". That covers null input, a non-model value, a
        /// missing code, AWS stations and unlisted codes.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null skips every branch and reaches the final " " return. These nested checks do the
            // same job as the single pattern match in BackgroundImageConverter.
            if (value != null)
            {
                if (value is StateWeatherDataModel viewModel)
                {
                    // If either nullable code is missing, nothing inside runs and the result is "
                    // ".
                    if (viewModel.Weather.HasValue && viewModel.Nebulosity.HasValue)
                    {
                        int weatherId = viewModel.Weather.Value;
                        int cloudId = viewModel.Nebulosity.Value;
                        // AWS stations get " " from the else branch below, whatever their codes
                        // are, so their codes are never mapped to an icon.
                        if (!viewModel.IsAWSStation)
                        {
                            if (weatherId <= 3)
                            {
                                // The returned names do not follow the cloud code. For example,
                                // weather 1 with cloud 4 returns "currentweather_02", and with
                                // cloud 6 it returns "currentweather_03".
                                if (cloudId == 0)
                                {
                                    return "currentweather_NW0";
                                }
                                else if (cloudId == 1)
                                {
                                    return "currentweather_0";
                                }
                                else if (cloudId == 2 || cloudId == 3)
                                {
                                    return "currentweather_01";
                                }
                                else if (cloudId == 4)
                                {
                                    return "currentweather_02";
                                }
                                else if (cloudId == 5 || cloudId == 6 || cloudId == 7 || cloudId == 8)
                                {
                                    return "currentweather_03";
                                }
                                else
                                {
                                    // Cloud codes outside 0 to 8 end here with an empty string.
                                    // This differs from the single-space fallback used on every
                                    // other unmatched path in this method.
                                    return "";
                                }
                            }
                            else if (weatherId > 3)
                            {
                                // Lists are tested top to bottom and the first one holding the
                                // code wins. For example, 31 returns "currentweather_07" and 58
                                // returns "currentweather_20". Codes in no list, such as 55 or 63,
                                // fall through to " ".
                                if (weatherId == 4)
                                {
                                    // The weatherId > 3 test always holds once the <= 3 branch is
                                    // skipped, so this chain sees every code from 4 upward. Codes
                                    // 4, 5 and 6 each get their own icon here, while
                                    // BackgroundImageConverter groups 4 and 5 under one picture.
                                    return "currentweather_4";
                                }
                                else if (weatherId == 5)
                                {
                                    return "currentweather_05";
                                }
                                else if (weatherId == 6)
                                {
                                    return "currentweather_06";
                                }
                                else if (weatherId == 7 || weatherId == 30 || weatherId == 31 || weatherId == 32)
                                {
                                    // Code 7 shares its icon with 30, 31 and 32.
                                    // BackgroundImageConverter has no list for 30 to 32 and
                                    // returns "defaultImage" for them.
                                    return "currentweather_07";
                                }
                                else if (weatherId == 8)
                                {
                                    return "currentweather_08";
                                }
                                else if (weatherId == 9)
                                {
                                    return "currentweather_09";
                                }
                                else if (weatherId == 10)
                                {
                                    return "currentweather_10";
                                }
                                else if (weatherId == 11 || weatherId == 12)
                                {
                                    return "currentweather_11";
                                }
                                else if (weatherId == 13 || weatherId == 17 || weatherId == 29)
                                {
                                    // Codes 13, 17 and 29 share one icon here, and
                                    // BackgroundImageConverter maps the same three to
                                    // "lightening_45".
                                    return "currentweather_13";
                                }
                                else if (weatherId == 14 || weatherId == 15 || weatherId == 16 || weatherId == 21)
                                {
                                    return "currentweather_14";
                                }
                                else if (weatherId == 18)
                                {
                                    return "currentweather_18";
                                }
                                else if (weatherId == 19)
                                {
                                    return "currentweather_19";
                                }
                                else if (weatherId == 20 || weatherId == 50 || weatherId == 51 || weatherId == 52 || weatherId == 53 || weatherId == 58 || weatherId == 59)
                                {
                                    // Codes 20 and 50 to 53 map to "drizzle_22" in
                                    // BackgroundImageConverter. Codes 58 and 59 are added here and
                                    // have no list there.
                                    return "currentweather_20";
                                }
                                else if (weatherId == 22 || weatherId == 38)
                                {
                                    return "currentweather_22";
                                }
                                else if (weatherId == 23 || weatherId == 83 || weatherId == 84)
                                {
                                    return "currentweather_23";
                                }
                                else if (weatherId == 24 || weatherId == 56 || weatherId == 57)
                                {
                                    return "currentweather_24";
                                }
                                else if (weatherId == 25)
                                {
                                    return "currentweather_25";
                                }
                                else if (weatherId == 26)
                                {
                                    return "currentweather_26";
                                }
                                else if (weatherId == 27 || weatherId == 93 || weatherId == 94 || weatherId == 97 || weatherId == 99)
                                {
                                    // Icons and backgrounds are grouped differently, so one icon
                                    // can sit with different backgrounds. Code 27 pairs with
                                    // "hailHailraininshoweryform_34", 93 and 94 with
                                    // "rainandthunderstorm_43", and 97 and 99 with
                                    // "lightening_45".
                                    return "currentweather_27";
                                }
                                else if (weatherId == 28 || weatherId == 40 || weatherId == 41 || weatherId == 42 || weatherId == 43 || weatherId == 45 || weatherId == 46 || weatherId == 47 || weatherId == 49)
                                {
                                    // Codes in the 40s are mapped only in this converter. Codes 40
                                    // to 43, 45 to 47 and 49 share code 28's icon, while 44 and 48
                                    // get "currentweather_44" further down.
                                    return "currentweather_28";
                                }
                                else if (weatherId == 33 || weatherId == 34 || weatherId == 35)
                                {
                                    return "currentweather_33";
                                }
                                else if (weatherId == 36 || weatherId == 37 || weatherId == 85 || weatherId == 87 || weatherId == 88 || weatherId == 89 || weatherId == 90)
                                {
                                    return "currentweather_36";
                                }
                                else if (weatherId == 39 || weatherId == 86)
                                {
                                    return "currentweather_39";
                                }
                                else if (weatherId == 44 || weatherId == 48)
                                {
                                    return "currentweather_44";
                                }
                                else if (weatherId == 54)
                                {
                                    return "currentweather_54";
                                }
                                else if (weatherId == 60 || weatherId == 61 || weatherId == 62 || weatherId == 64)
                                {
                                    return "currentweather_60";
                                }
                                else if (weatherId == 65 || weatherId == 66 || weatherId == 67 || weatherId == 81)
                                {
                                    // Codes 65, 66, 67 and 81 appear only in this converter.
                                    // BackgroundImageConverter returns "defaultImage" for them.
                                    return "currentweather_65";
                                }
                                else if (weatherId == 68 || weatherId == 69)
                                {
                                    return "currentweather_68";
                                }
                                else if (weatherId == 70 || weatherId == 71 || weatherId == 72 || weatherId == 73 || weatherId == 74 || weatherId == 75)
                                {
                                    return "currentweather_70";
                                }
                                else if (weatherId == 76 || weatherId == 77 || weatherId == 78 || weatherId == 79)
                                {
                                    return "currentweather_76";
                                }
                                else if (weatherId == 80)
                                {
                                    // Codes 80 and 82 each get a single-code icon, while 81 sits
                                    // in the 65 group above.
                                    return "currentweather_80";
                                }
                                else if (weatherId == 82)
                                {
                                    return "currentweather_82";
                                }
                                else if (weatherId == 91 || weatherId == 92 || weatherId == 95 || weatherId == 96)
                                {
                                    return "currentweather_91";
                                }
                                else if (weatherId == 98)
                                {
                                    // No list follows this one. Codes above 3 that are not listed,
                                    // for example 100 or 101, leave the chain without returning
                                    // and reach the final " ".
                                    return "currentweather_98";
                                }
                            }
                        }
                        else
                        {
                            // Only AWS stations reach this branch. Non-AWS codes are handled
                            // above.
                            return " ";
                        }
                    }
                }
            }
            return " ";
        }

        /// <summary>
        /// Throws whenever called, so bindings that use this converter must not push values back to
        /// the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
