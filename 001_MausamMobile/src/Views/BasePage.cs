using Mausam.Mobile.Services;
using Prism.Events;
using Prism.Services;
using Xamarin.Forms;

namespace Mausam.Mobile.Views
{
    /// <summary>
    /// Base of the app's full-screen pages. Pages built by XAML alone use the parameterless
    /// constructor; pages that want the dialog, event and analytics services take them through the
    /// other one.
    /// </summary>
    public class BasePage : ContentPage
    {
        public BasePage()
        {
        }

        public BasePage(IPageDialogService pageDialogService, IEventAggregator eventAggregator, IAnalyticsService analyticsService)
        {
            PageDialogService = pageDialogService;
            EventAggregator = eventAggregator;
            AnalyticsService = analyticsService;
        }

        protected IPageDialogService PageDialogService { get; }

        protected IEventAggregator EventAggregator { get; }

        protected IAnalyticsService AnalyticsService { get; }
    }
}
