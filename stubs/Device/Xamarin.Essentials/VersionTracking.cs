// Stand-in for Xamarin.Essentials' VersionTracking: the installed version is the head's AndroidManifest.xml.
using System;
using System.IO;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        /// <summary>android:versionName of the manifest at DeviceState.ManifestPath.</summary>
        public static string CurrentVersion => ReadManifest("versionName");

        /// <summary>android:versionCode of the manifest at DeviceState.ManifestPath.</summary>
        public static string CurrentBuild => ReadManifest("versionCode");

        private static string ReadManifest(string attribute)
        {
            string path = DeviceState.ManifestPath;
            if (!File.Exists(path))
            {
                Console.Error.WriteLine($"VersionTracking: no AndroidManifest.xml at {path}, the version reads as 0.");
                return "0";
            }
            XNamespace android = "http://schemas.android.com/apk/res/android";
            return (string)XDocument.Load(path).Root.Attribute(android + attribute) ?? "0";
        }
    }
}
