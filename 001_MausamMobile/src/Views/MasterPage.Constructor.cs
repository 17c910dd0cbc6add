using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views
{
    public partial class MasterPage : MasterDetailPage
    {
        /// <summary>
        /// InitializeComponent builds the menu and content area from the compiled XAML markup.
        /// </summary>
        public MasterPage()
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(favouriteLocationsList, CreateFavouriteLocationTemplate());
            warningsList.ItemTemplate = new DataTemplate(CreateWarningListCell);
            // The main page's view model reaches the menu through this reference.
            App.MausamMasterPage = this;
        }
    }
}
