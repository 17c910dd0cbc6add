/*
 * Defines a popup page, built on Rg.Plugins.Popup's PopupPage, whose layout comes from its XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views.Popup {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomLoaderPopupPage : PopupPage {
        public CustomLoaderPopupPage() {
            // Builds the page's controls from XAML, which the XamlCompilation attribute compiles
            // at build time.
            InitializeComponent();
        }
    }
}
