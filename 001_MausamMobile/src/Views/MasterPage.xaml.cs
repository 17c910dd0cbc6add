/*
 * Builds, in code, the item template for a favourite-locations list on the master page. Each item
 * is a frame holding a one-row grid: a location icon, the item's name and a delete icon that shows
 * only while the item's IsDelete is true. Long press, tap and delete tap each pass the item itself
 * to a command read from the page-level binding context, not from the item. Styles and the
 * background converter are looked up first in the page's resources, then in the application's.
 */
using Mausam.Mobile.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        private DataTemplate CreateFavouriteLocationTemplate()
        {
            // The factory runs once for each item the list realises, so every item gets its own
            // frame, gestures and bindings.
            return new DataTemplate(CreateFavouriteLocationView);
        }

        private object CreateFavouriteLocationView()
        {
            var frame = new Frame
            {
                Padding = new Thickness(0, 10),
                HasShadow = false,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Inside a template the binding context is the item, so the command path starts from
            // the list's own BindingContext, which is where that command is read.
            frame.SetBinding(LongPressedEffect.CommandProperty,
                new Binding("BindingContext.PressAndHoldLocationCommand", source: favouriteLocationsList));
            // The "." path binds the whole item, so the command receives the location object
            // rather than one of its properties.
            frame.SetBinding(LongPressedEffect.CommandParameterProperty, new Binding("."));
            // IsSelected is turned into a colour by the converter found under
            // "borderColorConverter".
            frame.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("IsSelected", converter: (IValueConverter)FindResource("borderColorConverter")));
            FlexLayout.SetAlignSelf(frame, FlexAlignSelf.Start);
            // Phone and tablet get the same basis, 1 as a relative value, so the frame asks for
            // the full width of its flex line.
            FlexLayout.SetBasis(frame, new OnIdiom<FlexBasis>
            {
                Phone = new FlexBasis(1f, true),
                Tablet = new FlexBasis(1f, true)
            });
            frame.Effects.Add(new LongPressedEffect());

            var frameTap = new TapGestureRecognizer();
            // Same reasoning as the long-press binding, but the source is this page, so its
            // BindingContext supplies the command.
            frameTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.NavigateToHomeScreenCommand", source: this));
            frameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            frame.GestureRecognizers.Add(frameTap);

            var grid = new Grid
            {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Fixed 30-unit row; the auto columns size to the icons and the star column gives the
            // label the remaining width, truncating long names at the tail.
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

            var cityName = new Label
            {
                StyleId = "cityName",
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("SimpleSemiBoldLabel"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(cityName, 0);
            Grid.SetColumn(cityName, 1);
            cityName.SetBinding(Label.TextProperty, new Binding("StateName"));
            grid.Children.Add(cityName);

            var deletePanel = new StackLayout
            {
                Margin = new Thickness(5, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // No row is set, so the panel stays in row 0, the grid's only row.
            Grid.SetColumn(deletePanel, 2);
            deletePanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDelete"));

            var deleteTap = new TapGestureRecognizer();
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DeleteCommand", source: this));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deletePanel.GestureRecognizers.Add(deleteTap);

            deletePanel.Children.Add(new Image
            {
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFit,
                HeightRequest = 20,
                Source = "ic_remove",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20
            });
            grid.Children.Add(deletePanel);

            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// Page resources win over application resources with the same key; null comes back when
        /// neither holds the key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
