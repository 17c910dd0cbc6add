// Stand-in for Xamarin.Essentials' Geolocation, Geocoding and Location: the fix comes from DeviceState.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// The device's fix, or null when it has none. Refused permission throws
        /// PermissionException, location switched off FeatureNotEnabledException.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            if (DeviceState.PermissionsDenied)
            {
                return Task.FromException<Location>(new PermissionException("LocationWhenInUse permission was not granted: Denied"));
            }
            if (!DeviceState.LocationEnabled)
            {
                return Task.FromException<Location>(new FeatureNotEnabledException("Location services are not enabled on device."));
            }
            Location fix = DeviceState.Location;
            return Task.FromResult(fix == null ? null : new Location(fix.Latitude, fix.Longitude));
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout = default)
        {
            Timeout = timeout;
        }

        public TimeSpan Timeout { get; }
    }

    public enum GeolocationAccuracy
    {
        Low,
        Medium
    }

    public static class Geocoding
    {
        /// <summary>This phone has no geocoder: always FeatureNotSupportedException.</summary>
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            return Task.FromException<IEnumerable<Location>>(new FeatureNotSupportedException("No geocoder is available on this device."));
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>Great-circle (haversine) distance on a sphere of radius 6371 km.</summary>
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            double radians = Math.PI / 180;
            double dLatitude = (locationEnd.Latitude - locationStart.Latitude) * radians;
            double dLongitude = (locationEnd.Longitude - locationStart.Longitude) * radians;
            double a = Math.Pow(Math.Sin(dLatitude / 2), 2)
                + Math.Cos(locationStart.Latitude * radians) * Math.Cos(locationEnd.Latitude * radians) * Math.Pow(Math.Sin(dLongitude / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }

    /// <summary>Kilometres are the only unit the app asks for.</summary>
    public enum DistanceUnits
    {
        Kilometers
    }
}
