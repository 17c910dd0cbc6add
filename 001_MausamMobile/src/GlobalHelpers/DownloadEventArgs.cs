/*
 * Event data carrying a single flag saying whether a downloaded file was saved.
 */
using System;

namespace Mausam.Mobile.GlobalHelpers
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved;

        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }
    }
}
