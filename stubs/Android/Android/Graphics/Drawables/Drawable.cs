// Stand-in for Android.Graphics.Drawables.Drawable: something a view draws as its background.
namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }
}
