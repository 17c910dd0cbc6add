/*
 * Builds the card for one radar item: a dark frame holding the panel title above the radar image,
 * both bound to the item, where tapping the frame sends that item to a command on the page's view
 * model. Colors and styles come through FindStaticResource, which checks the page's resources
 * before the application's.
 */
using Mausam.Mobile.Views;
using Xamarin.Forms;

namespace Mausam.Mobile
{
	public partial class MainPage : global::Mausam.Mobile.Views.BasePage
	{
		object CreateRadarItemView ()
		{
			var outerGrid = new Grid { RowSpacing = 0 };

			var frame = new Frame
			{
				Margin = new Thickness (0, 10),
				Padding = new Thickness (0, 0),
				HasShadow = false,
				BackgroundColor = (Color)FindStaticResource ("PrimaryDarkBlueColor")
			};

			var tap = new TapGestureRecognizer ();
			// The binding source is the page, so the command is found on the page's
			// BindingContext, not on the item.
			tap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.RadarParticularDataCommand", source: this));
			// "." binds the parameter to the item itself, which is the frame's inherited
			// BindingContext.
			tap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
			frame.GestureRecognizers.Add (tap);

			var panelGrid = new Grid
			{
				Padding = new Thickness (12, 12),
				RowSpacing = 0
			};
			panelGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			panelGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

			var title = new Label
			{
				Margin = new Thickness (0, 3, 0, 10),
				Style = (Style)FindStaticResource ("WhiteColor_FSize19MonsMedium"),
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (title, 0);
			title.SetBinding (Label.TextProperty, "Panels");
			panelGrid.Children.Add (title);

			var radarImage = new Image
			{
				Aspect = Aspect.Fill,
				BackgroundColor = (Color)FindStaticResource ("WhiteColor"),
				HeightRequest = 150,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow (radarImage, 1);
			radarImage.SetBinding (Image.SourceProperty, "RadarImageURL");
			panelGrid.Children.Add (radarImage);

			frame.Content = panelGrid;
			outerGrid.Children.Add (frame);
			return outerGrid;
		}

		object FindStaticResource (string key)
		{
			// Page entries win over application entries with the same key, and a key found in
			// neither gives null.
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			return null;
		}
	}
}
