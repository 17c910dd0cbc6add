using Xamarin.Forms;

namespace Mausam.Mobile.GlobalHelpers
{
    /// <summary>
    /// Holds one view that can be zoomed with two fingers (1x to 4x, around the pinch point).
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        private const double MaxScale = 4;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Content == null)
            {
                return;
            }
            switch (e.Status)
            {
                case GestureStatus.Started:
                    Content.AnchorX = 0;
                    Content.AnchorY = 0;
                    break;
                case GestureStatus.Running:
                    var scale = (Content.Scale * e.Scale).Clamp(1, MaxScale);
                    // The pinch point, in the content's unscaled coordinates, stays under the
                    // fingers while the scale changes.
                    var originX = (e.ScaleOrigin.X * Width - Content.TranslationX) / Content.Scale;
                    var originY = (e.ScaleOrigin.Y * Height - Content.TranslationY) / Content.Scale;
                    Content.Scale = scale;
                    Content.TranslationX = (e.ScaleOrigin.X * Width - originX * scale).Clamp(Width * (1 - scale), 0);
                    Content.TranslationY = (e.ScaleOrigin.Y * Height - originY * scale).Clamp(Height * (1 - scale), 0);
                    break;
            }
        }
    }
}
