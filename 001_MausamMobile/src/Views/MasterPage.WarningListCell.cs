/*
 * Builds, in code, the visual cell for one item of a warning list: a dark card with a day-and-date
 * header, a message band tinted by the item's ColorCode, and an icon area on the right. All
 * bindings resolve against the cell's BindingContext, reading DateTime, WarningDate,
 * WarningMessage, ColorCode and, for the icons, the item as a whole. Styles, colours and the
 * day-of-week converter are looked up by key with FindStaticResource, so those keys must exist
 * before a cell is created.
 */
using Mausam.Mobile.Converters;
using Mausam.Mobile.Services;
using Mausam.Mobile.ViewModels;
using Prism.Events;
using Prism.Navigation;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views
{
    public partial class MasterPage : MasterDetailPage
    {
        /// <summary>
        /// Each call builds a fresh element tree with its own three converter instances, so cells
        /// share no converter state.
        /// </summary>
        private ViewCell CreateWarningListCell()
        {
            var warningListTextColorConverter = new WarningListTextColorConverter();
            var warningListMessageBackgroundColorConverter = new WarningListMessageBackgroundColorConverter();
            var warningMessageIconsConverter = new WarningMessageIconsConverter();

            // The converters are registered under keys here, but the bindings below use the local
            // instances directly rather than these keys.
            var cellGrid = new Grid
            {
                RowSpacing = 0,
                Resources = new ResourceDictionary
                {
                    { "warningListTextColorConverter", warningListTextColorConverter },
                    { "warningListMessageBackgroundColorConverter", warningListMessageBackgroundColorConverter },
                    { "warningMessageIconsConverter", warningMessageIconsConverter }
                }
            };
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The 15-unit bottom margin against 5 on the other sides leaves the gap between
            // consecutive cards in the list.
            var cardFrame = new Frame
            {
                Margin = new Thickness(5, 5, 5, 15),
                Padding = new Thickness(0, 8),
                BackgroundColor = (Color)FindStaticResource("PrimaryDarkBlueColor"),
                HasShadow = false
            };
            Grid.SetRow(cardFrame, 0);

            // The star column gives the text everything left after the auto column has been sized
            // to the icons.
            var cardGrid = new Grid();
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // The header row takes the remaining height and the message band row is sized to its
            // label.
            var contentGrid = new Grid { ColumnSpacing = 0 };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var headerGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // FontSize is set locally, and local values take precedence over Style setters, so
            // this label renders at 14 whatever size the style sets.
            var dayLabel = new Label
            {
                Margin = new Thickness(10, 0),
                FontSize = 14,
                Style = (Style)FindStaticResource("WhiteColor_FSize17LightFont")
            };
            Grid.SetColumn(dayLabel, 0);
            dayLabel.SetBinding(Label.TextProperty,
                new Binding("DateTime", converter: (IValueConverter)FindStaticResource("dayofweekstringConverter")));
            headerGrid.Children.Add(dayLabel);

            var dateLabel = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.MiddleTruncation,
                MaxLines = 1,
                Style = (Style)FindStaticResource("WhiteColor_FSize19MonsMedium")
            };
            Grid.SetColumn(dateLabel, 1);
            Grid.SetColumnSpan(dateLabel, 2);
            // WarningDate is shown as given, and MiddleTruncation with MaxLines 1 keeps a long
            // value on one line.
            dateLabel.SetBinding(Label.TextProperty, new Binding("WarningDate"));
            // A locally set TextColor overrides any colour from the style.
            dateLabel.TextColor = (Color)FindStaticResource("WhiteColor");
            headerGrid.Children.Add(dateLabel);

            contentGrid.Children.Add(headerGrid);

            var messageFrame = new Frame
            {
                Margin = new Thickness(10, 0, 10, 0),
                Padding = new Thickness(0, 5)
            };
            Grid.SetRow(messageFrame, 1);
            // The band colour and the text colour both come from ColorCode, so that each
            // severity's text stays readable on its band.
            messageFrame.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("ColorCode", converter: warningListMessageBackgroundColorConverter));
            messageFrame.HorizontalOptions = LayoutOptions.FillAndExpand;

            // The label is centred in the band so short messages stay centred and long ones wrap
            // in the middle.
            var messageLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindStaticResource("MonsRegular_FSize15")
            };
            messageLabel.SetBinding(Label.TextProperty, new Binding("WarningMessage"));
            messageLabel.SetBinding(Label.TextColorProperty,
                new Binding("ColorCode", converter: warningListTextColorConverter));
            messageLabel.VerticalOptions = LayoutOptions.Center;
            messageFrame.Content = messageLabel;

            contentGrid.Children.Add(messageFrame);
            cardGrid.Children.Add(contentGrid);

            var iconsLayout = new StackLayout
            {
                StyleId = "stacklayout",
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(iconsLayout, 1);
            // Path "." passes the whole item to the converter, and the layout itself goes in as
            // the converter parameter, so the converter gets the item and this container together
            // and its result decides IsVisible.
            iconsLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(".", converter: warningMessageIconsConverter, converterParameter: iconsLayout));
            iconsLayout.Orientation = StackOrientation.Horizontal;
            iconsLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            cardGrid.Children.Add(iconsLayout);

            cardFrame.Content = cardGrid;
            cellGrid.Children.Add(cardFrame);

            // The cell sets no BindingContext of its own, so every binding above stays unresolved
            // until a context is assigned to it.
            return new ViewCell { View = cellGrid };
        }
    }
}
