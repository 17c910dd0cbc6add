using Mausam.Mobile.Views.Manage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        /// <summary>
        /// InitializeComponent builds the menu and content area from the compiled XAML markup.
        /// </summary>
        public MasterPage()
        {
            InitializeComponent();
        }
    }
}
