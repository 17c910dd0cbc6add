/*
 * Code-behind for a page that shows the view model's loader while its web view loads a page and
 * hides it once loading ends.
 */
using Mausam.Mobile.ViewModels.CycloneIntegration;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views.CycloneIntegration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CycloneInformationPage : BasePage
    {
        CycloneInformationPageViewModel viewModel;
        public CycloneInformationPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets up the binding context; any other
            // context type leaves viewModel null.
            viewModel = BindingContext as CycloneInformationPageViewModel;
        }

        void webView_Navigating(object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // Shown at the start of each navigation; webView_Navigated hides it.
            viewModel.ShowLoader();
        }

        void webView_Navigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            viewModel.DismissLoader();
        }
    }
}
