/*
 * Code-behind for a popup page whose constructor loads its compiled XAML layout and reports any
 * load failure through ErrorHelper.Write rather than throwing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mausam.Mobile.GlobalHelpers;
using Prism.Navigation;

namespace Mausam.Mobile.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyWeatherPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public DailyWeatherPopupPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so the constructor still returns a page whose
                // controls may be partly or wholly uninitialized.
                ErrorHelper.Write(ex);
            }
        }
    }
}
