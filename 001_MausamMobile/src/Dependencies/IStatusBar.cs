using Xamarin.Forms;

namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Colours the platform's status bar.
    /// </summary>
    public interface IStatusBar
    {
        void SetStatusBar(Color color);
    }
}
