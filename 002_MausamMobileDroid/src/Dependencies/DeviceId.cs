/*
 * Supplies the Android ID from secure settings as the device identifier; FCMHelper sends it to the
 * server together with the push token.
 */
using System.Text;
using Android.App;
using Android.Provider;
using Mausam.Mobile.Dependencies;

namespace Mausam.Mobile.Droid.Dependencies
{
    public class DeviceId : IDeviceId
    {
        public string GetDeviceId()
        {
            return Android.Provider.Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
