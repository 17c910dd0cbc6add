// Stand-in for the phone's media scanner, which receives ACTION_MEDIA_SCANNER_SCAN_FILE.
using System;
using System.Collections.Generic;

namespace Android.Media
{
    /// <summary>
    /// The gallery: the files the media scanner was asked to add.
    /// </summary>
    public static class MediaScanner
    {
        private static readonly List<string> s_scannedFiles = new List<string>();

        public static IReadOnlyList<string> ScannedFiles
        {
            get { return s_scannedFiles; }
        }

        internal static void Scan(Android.Net.Uri file)
        {
            s_scannedFiles.Add(file.ToString());
            Console.WriteLine("[Gallery] " + file);
        }
    }
}
