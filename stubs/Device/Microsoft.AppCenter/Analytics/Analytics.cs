// Stand-in for Microsoft.AppCenter.Analytics: only named in AppCenter.Start.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
