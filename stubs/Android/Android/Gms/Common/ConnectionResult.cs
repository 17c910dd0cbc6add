// Stand-in for Android.Gms.Common.ConnectionResult: Google Play services' status codes.
namespace Android.Gms.Common
{
    internal static class ConnectionResult
    {
        public const int Success = 0;
        public const int ResolutionRequired = 6;
    }
}
