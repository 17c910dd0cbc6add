/*
 * Builds a popup page from its XAML layout, logging any load error through ErrorHelper.Write
 * instead of throwing.
 */
using System;
using Mausam.Mobile.GlobalHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views.Shared
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadarDeatilsPopupPage : Rg.Plugins.Popup.Pages.PopupPage
	{
		public RadarDeatilsPopupPage()
		{
            // If loading fails, the page is still created but may lack some or all of its
            // controls.
            try
            {
    			InitializeComponent();
            }
            catch(Exception ex)
            {
                ErrorHelper.Write(ex);
            }
		}
	}
}
