/*
 * Downloads an image over HTTP, saves it to the device's public Pictures folder and reports
 * success through OnFileDownloaded. DownloadFile starts an asynchronous WebClient download and
 * stores the file name in the client's query string so the completion handler can read it back.
 * Completed writes the bytes through SaveImageFromByte, which also asks the media scanner to index
 * the file. OpenImage hands a path to an app that can view images.
 */
using System;
using System.IO;
using System.Net;
using Android.Content;
using Android.Media;
using Android.OS;
using Java.IO;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.GlobalHelpers;
using Plugin.CurrentActivity;
using File = System.IO.File;

namespace Mausam.Mobile.Droid.Dependencies
{
    public class AndroidDownloader : IDownloader
    {
        public event EventHandler<DownloadEventArgs> OnFileDownloaded;
        public const string CHANNEL_ID = "MY_CHANNEL_ID";

        public AndroidDownloader()
        {

        }
        /// <summary>
        /// Returns at once, and the outcome arrives later through OnFileDownloaded. Synchronous
        /// failures, such as a malformed URL rejected by new Uri, are caught here and reported as
        /// false.
        /// </summary>
        public void DownloadFile(string url, string folder)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadDataCompleted += Completed;
                // The name is the last URL segment, so .../img/map.png gives map.png. It travels
                // on the client so that Completed can read it. WebClient also appends QueryString
                // entries to the request address.
                webClient.QueryString.Add("fileName", Path.GetFileName(url));
                webClient.DownloadDataAsync(new System.Uri(url));
            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
                if (OnFileDownloaded != null)
                {
                    OnFileDownloaded(this, new DownloadEventArgs(false));
                }
            }
        }

        /// <summary>
        /// Runs when the download ends. A download error is reported as false. Nothing is saved
        /// unless a handler is subscribed to OnFileDownloaded.
        /// </summary>
        private void Completed(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (OnFileDownloaded != null)
                {
                    OnFileDownloaded(this, new DownloadEventArgs(false));
                }
            }
            else
            {
                if (OnFileDownloaded != null)
                {
                    byte[] imgByte = e.Result;
                    // sender is the WebClient created in DownloadFile, so its query string holds
                    // the name stored there.
                    var fileName = (sender as WebClient).QueryString["fileName"];
                    var filePath = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).ToString(), fileName);
                    (sender as WebClient).QueryString.Add("filePath", filePath);
                    // filePath is already rooted, so the Path.Combine inside SaveImageFromByte
                    // returns it unchanged.
                    bool saved = SaveImageFromByte(imgByte, filePath);
                    // Raised with the WebClient as sender, whereas the failure paths pass this.
                    OnFileDownloaded(sender, new DownloadEventArgs(saved));
                }
            }
        }

        /// <summary>
        /// The activity currently in the foreground; SaveImageFromByte needs it to send the
        /// media-scan broadcast.
        /// </summary>
        private Context CurrentContext
        {
            get
            {
                return CrossCurrentActivity.Current.Activity;
            }
        }

        /// <summary>
        /// Writes the bytes, then broadcasts a media scan so the gallery lists the file. Errors are
        /// logged and false is returned, so the caller reports the failure.
        /// </summary>
        public bool SaveImageFromByte(byte[] imageByte, string fileName)
        {
            try
            {
                string filepath = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).ToString(), fileName);
                File.WriteAllBytes(filepath, imageByte);
                var mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                mediaScanIntent.SetData(Android.Net.Uri.FromFile(new Java.IO.File(filepath)));
                CurrentContext.SendBroadcast(mediaScanIntent);
                return true;
            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// NewTask is required because the activity is started from the application context rather
        /// than from an activity.
        /// </summary>
        public void OpenImage(string path)
        {
            Intent intent = new Intent();
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetAction(Intent.ActionView);
            intent.SetDataAndType(Android.Net.Uri.Parse(path), "image/*");
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
