/*
 * Prompts the user to turn on device location. TurnOnGPS checks the current location settings
 * through Google Play services. When a resolution is needed, it shows the system dialog and waits
 * on a TaskCompletionSource that completes only when OnLocationAcceptResult is invoked with the
 * user's answer. OnLocationResult records that answer in GlobalConstants.NearestDataChecking
 * before completing the task. OpenSettings checks the location permissions first.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using AndroidX.Core.Content;
using Java.Lang;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.GlobalHelpers;
using Plugin.CurrentActivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using AlertDialog = Android.App.AlertDialog;

namespace Mausam.Mobile.Droid.Dependencies
{
    /// <summary>
    /// Preserve keeps the linker from stripping members that are reached only by reflection.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class LocationSettings : ILocationSettings
    {
        /// <summary>
        /// Static, so code outside this instance can deliver the dialog result. It is overwritten
        /// on each resolution attempt, so only the latest request receives the answer.
        /// </summary>
        public static Action<bool> OnLocationAcceptResult;
        /// <summary>
        /// Passed to StartResolutionForResult; the dialog's activity result comes back carrying
        /// this value.
        /// </summary>
        public const int LocationRequestCode = 99;
        /// <summary>
        /// Replaced on each resolution and null until the first one starts.
        /// </summary>
        private TaskCompletionSource<bool> locationResultTask = null;
        /// <summary>
        /// Acts only when neither fine nor coarse location permission has been granted.
        /// </summary>
        public void OpenSettings()
        {
            LocationManager manager = (LocationManager)Forms.Context.GetSystemService(Context.LocationService);
            if (manager != null)
            {
                var activity = Forms.Context;
                if (activity != null)
                {
                    if (ContextCompat.CheckSelfPermission(activity,
                        Manifest.Permission.AccessFineLocation) != (int)Permission.Granted
                        && ContextCompat.CheckSelfPermission(activity,
                        Manifest.Permission.AccessCoarseLocation) != (int)Permission.Granted)
                    {
                        StartRequestingLocationUpdates();
                    }
                }
            }
        }

        private void StartRequestingLocationUpdates()
        {
        }

        /// <summary>
        /// Resolves true when location is already adequate or the user accepts. It resolves false
        /// when the user declines or any step throws. It stays pending if OnLocationAcceptResult is
        /// never invoked.
        /// </summary>
        public async Task<bool> TurnOnGPS()
        {
            try
            {
                GoogleApiClient googleApiClient = new GoogleApiClient.Builder(CrossCurrentActivity.Current.Activity)
                                .AddApi(LocationServices.API)
                                .Build();
                googleApiClient.Connect();

                LocationRequest locationRequest = LocationRequest.Create();
                locationRequest.SetPriority(LocationRequest.PriorityBalancedPowerAccuracy);
                // An interval of 10000 ms and a fastest interval of 5000 ms describe the request
                // that the settings check evaluates; no updates are started here.
                locationRequest.SetInterval(10000);
                locationRequest.SetFastestInterval(5000);

                LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder()
                                .AddLocationRequest(locationRequest);
                builder.SetAlwaysShow(true); //this is the key ingredient

                LocationSettingsResult result = await LocationServices.SettingsApi
                   .CheckLocationSettingsAsync(googleApiClient, builder.Build());
                // The client is needed for the check only; the resolution below goes without it.
                googleApiClient.Disconnect();
                if (result != null && result.Status.StatusCode == 6)//LocationSettingsStatusCodes.ResolutionRequired
                {
                    // Set before the dialog starts, so a callback is already in place when the
                    // result arrives.
                    OnLocationAcceptResult = OnLocationResult;
                    locationResultTask = new TaskCompletionSource<bool>();
                    result.Status.StartResolutionForResult(CrossCurrentActivity.Current.Activity, LocationRequestCode);
                    return await locationResultTask.Task;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                ErrorHelper.Write(ex);
                return false;
            }
        }

        private void OnLocationResult(bool isLocationAccepted)
        {
            GlobalConstants.NearestDataChecking = isLocationAccepted;
            // TrySetResult ignores a second answer instead of throwing once the task is complete.
            locationResultTask.TrySetResult(isLocationAccepted);
        }
    }
}
