// Stand-in for Plugin.Connectivity: the network comes from DeviceState.Online.
using Plugin.Connectivity.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();

        private class ConnectivityImplementation : IConnectivity
        {
            /// <summary>
            /// Unlike the plugin, no ConnectivityChanged event is raised.
            /// </summary>
            public bool IsConnected => DeviceState.Online;
        }
    }
}
