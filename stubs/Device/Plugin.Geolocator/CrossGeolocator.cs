// Stand-in for Plugin.Geolocator: the location provider comes from DeviceState.
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();

        private class GeolocatorImplementation : IGeolocator
        {
            /// <summary>The phone has a location provider; whether it gives a fix is DeviceState.Location.</summary>
            public bool IsGeolocationAvailable => true;

            public bool IsGeolocationEnabled => DeviceState.LocationEnabled;
        }
    }
}
