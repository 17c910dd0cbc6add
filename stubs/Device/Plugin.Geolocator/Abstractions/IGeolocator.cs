// Stand-in for Plugin.Geolocator's abstractions.
using System;

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        bool IsGeolocationAvailable { get; }

        bool IsGeolocationEnabled { get; }
    }

    /// <summary>
    /// Unlike the plugin's, it carries no GeolocationError.
    /// </summary>
    public class GeolocationException : Exception
    {
    }
}
