// Stand-in for Microsoft.AppCenter: there is no App Center service to reach from this machine.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>Nothing is sent anywhere; Crashes.TrackError writes to stderr instead.</summary>
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}
