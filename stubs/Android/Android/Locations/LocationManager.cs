// Stand-in for Android.Locations.LocationManager: the location system service.
namespace Android.Locations
{
    public class LocationManager
    {
    }
}
