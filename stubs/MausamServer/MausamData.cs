// Stand-in for the weather API server: the data file (MausamData.json) it answers from.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace MausamServer
{
    /// <summary>
    /// The server's data. A text is an array of [English, Hindi]. Times of day are "HH:mm"; the
    /// dates of the answers are computed from today when a request comes in.
    /// </summary>
    public class MausamData
    {
        /// <summary>The release versions answered by GetAppVersion (a test may replace it).</summary>
        public AppVersionDetailsViewModel AppVersion { get; set; }

        /// <summary>Forecast texts by forecast image number.</summary>
        public Dictionary<int, string[]> Sky { get; set; }

        /// <summary>District warning texts and their colour code by warning id (0: no warning).</summary>
        public Dictionary<int, WarningText> Warnings { get; set; }

        /// <summary>Time of day the warnings are issued and how many hours they stay valid.</summary>
        public string WarningIssued { get; set; }

        public int WarningHours { get; set; }

        /// <summary>Cyclone bulletins by category (the BulletinData property names).</summary>
        public Dictionary<string, BulletinSet> Bulletins { get; set; }

        public List<StationData> Stations { get; set; }

        /// <summary>Reads a data file.</summary>
        public static MausamData Load(string path)
        {
            return JsonSerializer.Deserialize<MausamData>(File.ReadAllText(path));
        }
    }

    public class WarningText
    {
        public string Color { get; set; }

        public string[] Text { get; set; }
    }

    public class BulletinSet
    {
        public string[] Title { get; set; }

        /// <summary>How many hours before the current hour each bulletin was issued, newest first.</summary>
        public int[] HoursAgo { get; set; }
    }

    public class StationData
    {
        public int Id { get; set; }

        public string[] Name { get; set; }

        public string[] District { get; set; }

        public double Lat { get; set; }

        public double Lon { get; set; }

        /// <summary>The latest observation; null when the station has none.</summary>
        public Observation Observation { get; set; }

        public CityData City { get; set; }

        /// <summary>One line per day from today: [max, min, image number].</summary>
        public List<int[]> Forecast { get; set; }

        public List<RadarData> Radars { get; set; }

        /// <summary>District warnings; the first district is the station's own, whose warnings are the station's.</summary>
        public List<DistrictData> Districts { get; set; }
    }

    public class Observation
    {
        /// <summary>Time of day of the observation (the latest one not after now).</summary>
        public string Time { get; set; }

        public double Temp { get; set; }

        public int Humidity { get; set; }

        public int Weather { get; set; }

        public int Nebulosity { get; set; }

        public string WindSpeed { get; set; }

        public int WindDirection { get; set; }

        public bool Aws { get; set; }

        public string SunRise { get; set; }

        public string SunSet { get; set; }

        public string MoonRise { get; set; }

        public string MoonSet { get; set; }
    }

    /// <summary>Yesterday's maximum and today's minimum temperature and the rainfall.</summary>
    public class CityData
    {
        public string Max { get; set; }

        public string Min { get; set; }

        public double? Rainfall { get; set; }
    }

    public class RadarData
    {
        public string Station { get; set; }

        public string Panels { get; set; }

        /// <summary>Image file name (without .png) under /images/radar/.</summary>
        public string File { get; set; }

        public string[] About { get; set; }

        public bool Default { get; set; }
    }

    public class DistrictData
    {
        public string[] Name { get; set; }

        /// <summary>Warning ids in force (keys of MausamData.Warnings).</summary>
        public int[] Warnings { get; set; }
    }
}
