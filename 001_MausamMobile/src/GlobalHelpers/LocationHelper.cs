using Xamarin.Essentials;
using System.Threading.Tasks;
using System;

namespace Mausam.Mobile.GlobalHelpers
{
    public class LocationHelper
    {
        /// <summary>
        /// The task is shared across all instances, so concurrent callers await the same lookup
        /// rather than starting new ones.
        /// </summary>
        static Task<Location> getLocationTask { get; set; } = null;

        public async Task<Location> GetCurrentLocation()
        {
            try
            {
                // Low accuracy with a 3-second timeout favours a fast answer over precision.
                GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.Low, TimeSpan.FromSeconds(3));

                // Only a lookup still running is shared; once it has completed, the next call
                // starts a new one, so a later call reads the current location.
                if (getLocationTask == null || getLocationTask.IsCompleted)
                {
                    getLocationTask = Geolocation.GetLocationAsync(request);
                }

                return await getLocationTask;
            }
            catch (Exception)
            {
                // Clearing the task lets the next call retry. The null return means no location is
                // available.
                getLocationTask = null;
                return null;
            }
        }
    }
}
