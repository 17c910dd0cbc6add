// Stand-in for Xamarin.Forms.PancakeView: a ContentView whose corners can be rounded one by one.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        /// <summary>
        /// Top-left, top-right, bottom-left and bottom-right radii, e.g. "25,25,0,0" in XAML.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
