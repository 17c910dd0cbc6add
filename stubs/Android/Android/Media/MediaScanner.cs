// Stand-in for the phone's media scanner, which receives ACTION_MEDIA_SCANNER_SCAN_FILE.
using System;

namespace Android.Media
{
    /// <summary>
    /// The gallery: prints each file the media scanner is asked to add.
    /// </summary>
    public static class MediaScanner
    {
        internal static void Scan(Android.Net.Uri file)
        {
            Console.WriteLine("[Gallery] " + file);
        }
    }
}
