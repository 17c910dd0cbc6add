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
            /// <summary>A phone that can give no fix (DeviceState.Location null) has no usable provider.</summary>
            public bool IsGeolocationAvailable => DeviceState.Location != null;

            public bool IsGeolocationEnabled => DeviceState.LocationEnabled;
        }
    }
}
