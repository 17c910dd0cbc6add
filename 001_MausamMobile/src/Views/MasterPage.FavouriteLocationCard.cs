/*
 * Builds in code a card for one favourite location: a borderless Frame with bound background,
 * long-press command and flex sizing, holding a one-row, three-column grid with a location icon,
 * the bound state name and a delete icon. Bindings without a source resolve against the card's own
 * BindingContext, so each card needs a location item. The two commands read the BindingContext of
 * favouriteLocationsList and of this page, and both get the item itself as parameter.
 * FindStaticResource supplies the converter and the label style.
 */
namespace Mausam.Mobile.Views
{
    using Mausam.Mobile.Effects;
    using Xamarin.Forms;

    public partial class MasterPage : MasterDetailPage
    {
        #region CreateFavouriteLocationCard
        object CreateFavouriteLocationCard()
        {
            var frame = new Frame
            {
                Padding = new Thickness(0, 10),
                HasShadow = false
            };
            // The long-press command comes from the list's binding context, not from the item, so
            // one command serves every card.
            frame.SetBinding(LongPressedEffect.CommandProperty,
                new Binding("BindingContext.PressAndHoldLocationCommand", source: favouriteLocationsList));
            // The "." path passes the card's whole bound item, not one of its properties, to the
            // long-press command.
            frame.SetBinding(LongPressedEffect.CommandParameterProperty, new Binding("."));
            // The background follows the item's CurrentSelectedLocation through the resource under
            // "borderColorConverter"; if the lookup finds nothing, the cast yields null and no
            // converter is used.
            frame.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("CurrentSelectedLocation", converter: (IValueConverter)FindStaticResource("borderColorConverter")));
            FlexLayout.SetAlignSelf(frame, FlexAlignSelf.Start);
            // On phone and tablet a relative basis of 1 is the full line length, so each card
            // fills its own row; other idioms size cards to their content.
            FlexLayout.SetBasis(frame,
                Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.Tablet
                    ? new FlexBasis(1f, true)
                    : FlexBasis.Auto);
            frame.Effects.Add(new LongPressedEffect());

            var grid = new Grid
            {
                Padding = new Thickness(5),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var locationImage = new Image
            {
                Margin = new Thickness(5, 0),
                Aspect = Aspect.AspectFit,
                HeightRequest = 20,
                Source = "locations",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20
            };
            Grid.SetRow(locationImage, 0);
            Grid.SetColumn(locationImage, 0);
            grid.Children.Add(locationImage);

            var stateLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindStaticResource("SimpleSemiBoldLabel"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            stateLabel.SetBinding(Label.TextProperty, new Binding("StateName"));
            Grid.SetRow(stateLabel, 0);
            Grid.SetColumn(stateLabel, 1);
            grid.Children.Add(stateLabel);

            var deleteLayout = new StackLayout
            {
                Margin = new Thickness(5, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            deleteLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDelete"));
            // No row is set, so the delete column stays in row 0 beside the icon and label.
            Grid.SetColumn(deleteLayout, 2);

            var deleteTap = new TapGestureRecognizer();
            // DeleteCommand is taken from this page's BindingContext, and the "." parameter hands
            // it the card's item.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DeleteCommand", source: this));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteLayout.GestureRecognizers.Add(deleteTap);

            deleteLayout.Children.Add(new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 20,
                Source = "ic_remove",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20
            });
            grid.Children.Add(deleteLayout);

            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// The page's resources are searched before the application's, so a page key shadows an
        /// application key of the same name; a key found in neither returns null.
        /// </summary>
        object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
        #endregion
    }
}
