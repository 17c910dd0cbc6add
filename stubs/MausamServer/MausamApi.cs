// Stand-in for the weather API server: the endpoints of shared/API.md, answered from MausamData and DeviceStore.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace MausamServer
{
    /// <summary>
    /// Maps the API. Texts follow the `language` query (hi-IN: Hindi, anything else: English), dates
    /// are computed from today, and image URLs point back at the server that was asked.
    /// </summary>
    public static class MausamApi
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static readonly string[] Colors = { "Green", "Yellow", "Orange", "Red" };
        private static readonly string[][] Compass =
        {
            new[] { "North", "उत्तर" }, new[] { "North-East", "उत्तर-पूर्व" }, new[] { "East", "पूर्व" }, new[] { "South-East", "दक्षिण-पूर्व" },
            new[] { "South", "दक्षिण" }, new[] { "South-West", "दक्षिण-पश्चिम" }, new[] { "West", "पश्चिम" }, new[] { "North-West", "उत्तर-पश्चिम" },
        };
        private static readonly byte[] BlankPng = MakeBlankPng();

        public static void Map(WebApplication app)
        {
            var data = app.Services.GetRequiredService<MausamData>();
            var devices = app.Services.GetRequiredService<DeviceStore>();

            app.MapGet("/api/Weather/GetWeatherInformation", (HttpRequest r) => WeatherInformation(data, r));
            app.MapGet("/api/Weather/GetStations", () => ResultClient<List<StationViewModel>>.Ok(
                data.Stations.Select(s => StationOf(s, s.Name[0])).ToList()));
            app.MapGet("/api/Weather/GetAppVersion", () => ResultClient<AppVersionDetailsViewModel>.Ok(data.AppVersion));
            app.MapGet("/api/Cyclone/GetBulletins", (HttpRequest r) => ResultClient<BulletinData>.Ok(Bulletins(data, Hindi(r), BaseUrl(r))));
            app.MapPost("/api/User/AddOrUpdateMobileTokens", async (HttpRequest r) =>
            {
                MobileTokenCreateViewModel body = null;
                try
                {
                    body = await r.ReadFromJsonAsync<MobileTokenCreateViewModel>();
                }
                catch (Exception)
                {
                }
                if (string.IsNullOrEmpty(body?.DeviceId))
                {
                    return ResultClient<string>.Fail("A body {DeviceId, Token} with a device id is required.");
                }
                devices.SetToken(body.DeviceId, body.Token);
                return Done("Token saved.");
            });
            app.MapPost("/api/User/AddDevice", (HttpRequest r) =>
            {
                var deviceId = Query(r, "deviceId");
                if (string.IsNullOrEmpty(deviceId))
                {
                    return ResultClient<string>.Fail("deviceId is required.");
                }
                devices.AddDevice(deviceId);
                return Done("Device added.");
            });
            app.MapPost("/api/User/AddInterestedLocation", (HttpRequest r) =>
            {
                var deviceId = Query(r, "deviceId");
                var station = FindStation(data, Query(r, "stationId"));
                if (string.IsNullOrEmpty(deviceId) || station == null)
                {
                    return ResultClient<string>.Fail(station == null ? $"Station '{Query(r, "stationId")}' not found." : "deviceId is required.");
                }
                return Done(devices.AddFavourite(deviceId, station.Id) ? "Location added." : "Location was already added.");
            });
            app.MapGet("/api/User/GetInterestedLocations", (HttpRequest r) =>
            {
                var locations = devices.Favourites(Query(r, "deviceId") ?? "")
                    .Select(id => data.Stations.FirstOrDefault(s => s.Id == id))
                    .Where(s => s != null)
                    .Select(s => new UserInterstedLocationViewModel(s.Id, s.Name[0], (float)s.Lon, (float)s.Lat))
                    .ToList();
                return locations.Count == 0
                    ? ResultClient<List<UserInterstedLocationViewModel>>.Fail("No Interested Location Found!")
                    : ResultClient<List<UserInterstedLocationViewModel>>.Ok(locations);
            });
            app.MapDelete("/api/User/RemoveInterestedLocation", (HttpRequest r) =>
            {
                var stationId = Query(r, "stationId");
                bool removed = int.TryParse(stationId, NumberStyles.Integer, Invariant, out int id) && devices.RemoveFavourite(Query(r, "deviceId") ?? "", id);
                return removed ? Done("Location removed.") : ResultClient<string>.Fail($"Station '{stationId}' is not an interested location of this device.");
            });
            app.MapGet("/images/{**path}", () => Results.Bytes(BlankPng, "image/png"));
        }

        private static ResultClient<WeatherInfomationViewModel> WeatherInformation(MausamData data, HttpRequest r)
        {
            string longitude = Query(r, "longitude"), latitude = Query(r, "latitude");
            if (!TryCoordinate(longitude, 180, out double lon) || !TryCoordinate(latitude, 90, out double lat))
            {
                return ResultClient<WeatherInfomationViewModel>.Fail($"Invalid coordinates: longitude '{longitude}', latitude '{latitude}'.");
            }
            var station = data.Stations.OrderBy(s => Distance(lat, lon, s.Lat, s.Lon)).FirstOrDefault();
            return station == null
                ? ResultClient<WeatherInfomationViewModel>.Fail("No station found.")
                : ResultClient<WeatherInfomationViewModel>.Ok(Information(data, station, Hindi(r), BaseUrl(r)));
        }

        /// <summary>Everything the app shows for one station, in the asked language, dated from today.</summary>
        private static WeatherInfomationViewModel Information(MausamData data, StationData s, bool hindi, string baseUrl)
        {
            var now = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            var today = now.Date;
            string name = Text(s.Name, hindi);
            CurrentWeatherViewModel current = null;
            if (s.Observation is Observation o)
            {
                var observed = today + TimeSpan.Parse(o.Time, Invariant);
                current = new CurrentWeatherViewModel(s.Id, name, observed > now ? observed.AddDays(-1) : observed, o.Temp, o.Humidity, o.Weather,
                    o.Nebulosity, o.WindSpeed, o.WindDirection, Text(Compass[(int)Math.Round(o.WindDirection / 45.0) % 8], hindi),
                    $"{baseUrl}/images/background/weather-{o.Weather}.png", o.Aws, o.SunRise, o.SunSet, o.MoonRise, o.MoonSet);
            }
            var city = s.City == null ? null : new CityWeatherViewModel(s.Id, name, s.City.Max, s.City.Min, today.AddDays(-1), today, s.City.Rainfall);
            var forecast = (s.Forecast ?? new List<int[]>()).Select((f, i) => new ForeCastWeatherViewModel(s.Id, name, today.AddDays(i),
                f[0].ToString(Invariant), f[1].ToString(Invariant), data.Sky.TryGetValue(f[2], out var sky) ? Text(sky, hindi) : "", f[2])).ToList();
            var districts = (s.Districts ?? new List<DistrictData>()).Select(d => new DistrictWarningViewModel(s.Id, name, Text(d.Name, hindi),
                Color(data, d.Warnings), today, d.Warnings.Select(id => new DistrictWarningMessage(id, Text(data.Warnings[id].Text, hindi))).ToList())).ToList();

            // The station's warning is what is in force in its own district.
            var issued = today + TimeSpan.Parse(data.WarningIssued, Invariant);
            var inForce = s.Districts?.FirstOrDefault(d => d.Name[0] == s.District?[0])?.Warnings.Where(id => data.Warnings[id].Color != Colors[0]).ToArray()
                ?? Array.Empty<int>();
            var warning = new WarningViewModel(s.Id, name,
                string.Join(", ", (inForce.Length == 0 ? new[] { 0 } : inForce).Select(id => Text(data.Warnings[id].Text, hindi))),
                issued.ToString("dd-MM-yyyy HH:mm", Invariant), issued.AddHours(data.WarningHours).ToString("dd-MM-yyyy HH:mm", Invariant),
                Color(data, inForce), today, inForce.Length == 0);

            var radars = (s.Radars ?? new List<RadarData>()).Select(x => new RadarInformationViewModel(s.Id, name, x.Station, x.Panels,
                $"{baseUrl}/images/radar/{x.File}.png", Text(x.About, hindi), x.Default)).ToList();
            return new WeatherInfomationViewModel(StationOf(s, name), current, city, forecast, districts, new List<WarningViewModel> { warning },
                radars, $"{baseUrl}/images/background/default.png");
        }

        /// <summary>The bulletins of each category, newest first, numbered from the oldest and dated back from the current hour.</summary>
        private static BulletinData Bulletins(MausamData data, bool hindi, string baseUrl)
        {
            var now = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            var hour = now.Date.AddHours(now.Hour);
            int id = 0;
            List<CycloneInfoObject> Category(string key)
            {
                if (data.Bulletins == null || !data.Bulletins.TryGetValue(key, out var set))
                {
                    return new List<CycloneInfoObject>();
                }
                var list = new List<CycloneInfoObject>();
                for (int i = 0, n = set.HoursAgo.Length; i < set.HoursAgo.Length; i++, n--)
                {
                    list.Add(new CycloneInfoObject(++id, $"{Text(set.Title, hindi)} {n}", $"{baseUrl}/images/cyclone/{key.ToLowerInvariant()}-{n}.png",
                        hour.AddHours(-set.HoursAgo[i])));
                }
                return list;
            }
            return new BulletinData(Category("TropicalWeatherOutlooks"), Category("NationalBulletins"), Category("HourlyBulletins"),
                Category("TrackOfCyclonicDisturbances"), Category("WindWarnings"), Category("StromSurgeWarnings"));
        }

        private static StationViewModel StationOf(StationData s, string name)
        {
            return new StationViewModel(s.Id, name, Text(s.Name, true), s.Lon.ToString(Invariant), s.Lat.ToString(Invariant));
        }

        private static StationData FindStation(MausamData data, string stationId)
        {
            return int.TryParse(stationId, NumberStyles.Integer, Invariant, out int id) ? data.Stations.FirstOrDefault(s => s.Id == id) : null;
        }

        /// <summary>The highest colour code of the given warnings (Green for none).</summary>
        private static string Color(MausamData data, IEnumerable<int> warningIds)
        {
            return Colors[warningIds.Select(id => Array.IndexOf(Colors, data.Warnings[id].Color)).DefaultIfEmpty(0).Max()];
        }

        private static ResultClient<string> Done(string message) => ResultClient<string>.Ok(message, message);

        private static string Text(string[] text, bool hindi) => hindi && text.Length > 1 ? text[1] : text[0];

        private static bool Hindi(HttpRequest r) => string.Equals(Query(r, "language"), "hi-IN", StringComparison.OrdinalIgnoreCase);

        private static string BaseUrl(HttpRequest r) => $"{r.Scheme}://{r.Host}{r.PathBase}";

        private static string Query(HttpRequest r, string key) => r.Query.TryGetValue(key, out var value) ? value.ToString() : null;

        private static bool TryCoordinate(string text, double limit, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, Invariant, out value) && Math.Abs(value) <= limit;
        }

        /// <summary>Great-circle distance in kilometres (haversine).</summary>
        private static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double Rad(double degrees) => degrees * Math.PI / 180;
            double a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon1) / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>A 1x1 white PNG: signature, IHDR, zlib-compressed IDAT and IEND, each chunk with its CRC-32.</summary>
        private static byte[] MakeBlankPng()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 });
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                zlib.Write(new byte[] { 0, 255, 255, 255 });
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] content)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(content).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(number, (uint)content.Length);
            png.Write(number);
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }
}
