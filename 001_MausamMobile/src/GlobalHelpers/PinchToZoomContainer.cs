using Xamarin.Forms;

namespace Mausam.Mobile.GlobalHelpers
{
    /// <summary>
    /// Holds one view that can be zoomed with two fingers (1x to 4x, around the pinch point) and,
    /// once zoomed, moved with one finger within its bounds.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        private const double MaxScale = 4;
        private double _startX;
        private double _startY;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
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

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (Content == null || Content.Scale <= 1)
            {
                return;
            }
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    _startX = Content.TranslationX;
                    _startY = Content.TranslationY;
                    break;
                case GestureStatus.Running:
                    Content.TranslationX = (_startX + e.TotalX).Clamp(Width * (1 - Content.Scale), 0);
                    Content.TranslationY = (_startY + e.TotalY).Clamp(Height * (1 - Content.Scale), 0);
                    break;
            }
        }
    }
}
