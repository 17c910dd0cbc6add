// Stand-in for the phone itself: the state every device service of this project answers from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The phone's state. Each property starts from its environment variable and may be set by a
    /// run or a test; the services read it at call time.
    /// </summary>
    public static class DeviceState
    {
        /// <summary>The GPS fix (ANDROID_LOCATION "lat,lon"); null when the phone has none.</summary>
        public static Location Location { get; set; } = ParseLocation(Environment.GetEnvironmentVariable("ANDROID_LOCATION"));

        /// <summary>Location switched on (ANDROID_LOCATION_ENABLED "0" switches it off).</summary>
        public static bool LocationEnabled { get; set; } = Environment.GetEnvironmentVariable("ANDROID_LOCATION_ENABLED") != "0";

        /// <summary>Network reachable (ANDROID_ONLINE "0" takes it away).</summary>
        public static bool Online { get; set; } = Environment.GetEnvironmentVariable("ANDROID_ONLINE") != "0";

        /// <summary>The user refuses permission prompts (ANDROID_PERMISSIONS "denied").</summary>
        public static bool PermissionsDenied { get; set; } = string.Equals(Environment.GetEnvironmentVariable("ANDROID_PERMISSIONS"), "denied", StringComparison.OrdinalIgnoreCase);

        /// <summary>The Android ID (ANDROID_ID); unset, one derived from the machine name.</summary>
        public static string AndroidId { get; set; } = Environment.GetEnvironmentVariable("ANDROID_ID") ?? MachineId();

        /// <summary>The installed app's manifest, which the head copies next to the program.</summary>
        public static string ManifestPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");

        /// <summary>What the phone has shown the user (launched URLs, vibrations, mails, notifications, prompts).</summary>
        public static List<string> Shown { get; } = new List<string>();

        internal static void Show(string line)
        {
            lock (Shown)
            {
                Shown.Add(line);
            }
            Console.WriteLine(line);
        }

        private static Location ParseLocation(string value)
        {
            string[] parts = (value ?? string.Empty).Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
            {
                return new Location(latitude, longitude);
            }
            return null;
        }

        private static string MachineId()
        {
            // FNV-1a, so the same machine keeps the same 16-hex-digit id from run to run.
            ulong hash = 14695981039346656037;
            foreach (char c in Environment.MachineName)
            {
                hash = (hash ^ c) * 1099511628211;
            }
            return hash.ToString("x16");
        }
    }
}
