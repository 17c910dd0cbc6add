// Stand-in for Android.Views.Animations.RotateAnimation: UpdateService.cs declares a field of it
// and never makes one.
namespace Android.Views.Animations
{
    public class RotateAnimation
    {
        private RotateAnimation()
        {
        }
    }
}
