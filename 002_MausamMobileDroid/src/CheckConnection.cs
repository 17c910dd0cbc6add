/*
 * Reports whether the device has internet access, using Xamarin.Essentials connectivity.
 */
using Xamarin.Essentials;

namespace Mausam.Mobile.Droid
{
    public static class CheckConnection
    {
        public static bool IsConnected()
        {
            var networkState = Connectivity.NetworkAccess;

            // Only full Internet access counts; Local, ConstrainedInternet, None and Unknown all
            // return false.
            if (networkState == NetworkAccess.Internet)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
