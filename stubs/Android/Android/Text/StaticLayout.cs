// Stand-in for Android.Text.StaticLayout: Localise.cs imports its members with using static and
// calls none.
namespace Android.Text
{
    public class StaticLayout
    {
        private StaticLayout()
        {
        }
    }
}
