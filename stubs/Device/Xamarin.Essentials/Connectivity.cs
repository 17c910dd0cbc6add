// Stand-in for Xamarin.Essentials' Connectivity: the network comes from DeviceState.Online.
namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => DeviceState.Online ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }
}
