// Stand-in for Android.Gms.Common.Apis: the Google Play services client and its call status.
using System;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.OS;
using Xamarin.Essentials;

namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// One of Google Play services' APIs.
    /// </summary>
    public sealed class Api
    {
        internal Api()
        {
        }
    }

    public sealed class GoogleApiClient
    {
        private GoogleApiClient()
        {
        }

        public void Connect()
        {
        }

        public void Disconnect()
        {
        }

        public sealed class Builder
        {
            public Builder(Context context)
            {
            }

            public Builder AddApi(Api api)
            {
                return this;
            }

            public GoogleApiClient Build()
            {
                return new GoogleApiClient();
            }
        }
    }

    /// <summary>
    /// The outcome of a call, which may need the user (a resolution) to succeed.
    /// </summary>
    public sealed class Status
    {
        internal Status(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }

        /// <summary>
        /// Shows the turn-on-location dialog. The user's answer (LocationServices.AcceptSettingsDialog)
        /// comes back through the activity's OnActivityResult with the request code; OK switches
        /// location on.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode)
        {
            bool accept = LocationServices.AcceptSettingsDialog;
            Console.WriteLine("[Dialog] For a better experience, turn on device location -> " + (accept ? "OK" : "No thanks"));
            Looper.MainLooper.Post(() =>
            {
                if (accept)
                {
                    DeviceState.LocationEnabled = true;
                }
                activity.OnActivityResult(requestCode, accept ? Result.Ok : Result.Canceled, null);
            });
        }
    }
}
