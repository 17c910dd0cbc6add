/*
 * Shows a web page and keeps a loading indicator visible from the start of each navigation until
 * it finishes, using the page's view model.
 */
using Mausam.Mobile.ViewModels.CycloneIntegration;
using Xamarin.Forms;

namespace Mausam.Mobile.Views.CycloneIntegration
{
    public partial class CycloneWebViewPage : BasePage
    {
        CycloneWebViewPageViewModel viewModel;

        public CycloneWebViewPage()
        {
            InitializeComponent();

            // Read after InitializeComponent so any binding context set there is picked up; the
            // handlers below need a non-null view model.
            viewModel = BindingContext as CycloneWebViewPageViewModel;
        }

        void webView_Navigating(object sender, WebNavigatingEventArgs e)
         {
            viewModel.ShowLoader();
        }

        /// <summary>
        /// Raised when navigation ends, closing the loader opened in webView_Navigating.
        /// </summary>
        void webView_Navigated(object sender, WebNavigatedEventArgs e)
         {
              viewModel.DismissLoader();
        }

    }
}
