// Stand-in for Android.Gms.Location: Google Play services' location settings check.
using System;
using System.Threading.Tasks;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Xamarin.Essentials;

namespace Android.Gms.Location
{
    public static class LocationServices
    {
        public static Api API { get; } = new Api();

        public static SettingsApi SettingsApi { get; } = new SettingsApi();

        /// <summary>
        /// Whether the user accepts the turn-on-location dialog (ANDROID_LOCATION_DIALOG "refuse"
        /// refuses; default accept).
        /// </summary>
        public static bool AcceptSettingsDialog { get; set; } = Environment.GetEnvironmentVariable("ANDROID_LOCATION_DIALOG") != "refuse";
    }

    public sealed class SettingsApi
    {
        internal SettingsApi()
        {
        }

        /// <summary>
        /// Success when the phone's location is on (DeviceState.LocationEnabled); otherwise the
        /// user must switch it on (resolution required).
        /// </summary>
        public Task<LocationSettingsResult> CheckLocationSettingsAsync(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest)
        {
            // Both arguments are ignored and the task is already complete, whereas Play services
            // checks the request's settings asynchronously.
            int status = DeviceState.LocationEnabled ? ConnectionResult.Success : ConnectionResult.ResolutionRequired;
            return Task.FromResult(new LocationSettingsResult(new Status(status)));
        }
    }

    public sealed class LocationSettingsResult
    {
        internal LocationSettingsResult(Status status)
        {
            Status = status;
        }

        public Status Status { get; }
    }

    public sealed class LocationRequest
    {
        public const int PriorityBalancedPowerAccuracy = 102;

        private LocationRequest()
        {
        }

        public static LocationRequest Create()
        {
            return new LocationRequest();
        }

        /// <summary>
        /// The priority, and the intervals below, are dropped and the same request returned,
        /// whereas the real request stores them.
        /// </summary>
        public LocationRequest SetPriority(int priority)
        {
            return this;
        }

        public LocationRequest SetInterval(long millis)
        {
            return this;
        }

        public LocationRequest SetFastestInterval(long millis)
        {
            return this;
        }
    }

    public sealed class LocationSettingsRequest
    {
        private LocationSettingsRequest()
        {
        }

        public sealed class Builder
        {
            public Builder AddLocationRequest(LocationRequest request)
            {
                return this;
            }

            public Builder SetAlwaysShow(bool show)
            {
                return this;
            }

            public LocationSettingsRequest Build()
            {
                return new LocationSettingsRequest();
            }
        }
    }
}
