using System;
using Mausam.Mobile.GlobalHelpers;

namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Saves images into a public folder of the device and opens them.
    /// </summary>
    public interface IDownloader
    {
        event EventHandler<DownloadEventArgs> OnFileDownloaded;

        void DownloadFile(string url, string folder);

        void OpenImage(string path);
    }
}
