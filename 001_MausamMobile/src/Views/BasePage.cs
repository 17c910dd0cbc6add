using Mausam.Mobile.Services;
using Prism.Events;
using Prism.Services;
using Xamarin.Forms;

namespace Mausam.Mobile.Views
{
    /// <summary>
    /// Base of the app's full-screen pages. Pages built by XAML alone use the parameterless
    /// constructor; MainPage also declares one that takes the dialog, event and analytics services.
    /// </summary>
    public class BasePage : ContentPage
    {
        public BasePage()
        {
        }

        public BasePage(IPageDialogService pageDialogService, IEventAggregator eventAggregator, IAnalyticsService analyticsService)
        {
        }
    }
}
