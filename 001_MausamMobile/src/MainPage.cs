/*
 * Builds, in code, the visual template for one forecast row and binds its controls to the
 * properties WeatherDay, WeatherDate, ImageNumber, TempMin, TempMax and WeatherClimate of whatever
 * object becomes its binding context. Styles, colours and converters come from GetResource, which
 * looks in the page's own resources before the application's. Fixed text, such as the degree
 * symbol, comes from Translate. The finished view is a two-row grid: a dark frame holding day and
 * date, an icon and the temperature range, above a lighter frame holding the climate text.
 */
using System;
using System.ComponentModel;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.TranslateLanguage;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.Views;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Prism.AppModel;
using Prism.Events;
using Prism.Navigation;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Prism.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Animations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace Mausam.Mobile
{
    public partial class MainPage : BasePage
    {
       
        public MainPage(IPageDialogService pageDialogService,
IEventAggregator eventAggregator, IAnalyticsService analyticsService)
            : base(pageDialogService, eventAggregator, analyticsService)
        {
            // Loads the page's markup-defined content. GetResource checks the page's Resources
            // before falling back to the application dictionary.
            InitializeComponent();
        }

        /// <summary>
        /// Each call returns a new control tree. Its bindings set no source, so they resolve
        /// against the BindingContext the tree inherits from wherever it is placed.
        /// </summary>
        private View CreateForecastItemView()
        {
            var dayLabel = new Label
            {
                Style = GetResource<Style>("MonsRegular_FSize15"),
                TextColor = GetResource<Color>("WhiteColor")
            };
            // The converter fetched from resources turns the bound WeatherDay value into the
            // displayed day text. A missing key or an object that is not an IValueConverter makes
            // GetResource throw here.
            dayLabel.SetBinding(Label.TextProperty,
                new Binding("WeatherDay", converter: GetResource<IValueConverter>("dayofweekstringConverter")));

            var dateLabel = new Label
            {
                FontSize = 15,
                Style = GetResource<Style>("WhiteColor_FSize19MonsMedium")
            };
            dateLabel.SetBinding(Label.TextProperty, new Binding("WeatherDate"));

            var dayStack = new StackLayout
            {
                Padding = new Thickness(0, 3),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { dayLabel, dateLabel }
            };
            // Grid.SetColumn only records an attached value on the stack. It takes effect when the
            // stack is added to forecastGrid further down.
            Grid.SetColumn(dayStack, 0);

            var weatherImage = new Image
            {
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 35
            };
            weatherImage.SetBinding(Image.SourceProperty,
                new Binding("ImageNumber", converter: GetResource<IValueConverter>("forecastWeatherImageConverter")));
            // The image sits in the middle Auto column, so that column's width follows the 35-unit
            // image request.
            Grid.SetColumn(weatherImage, 1);

            var minTempSpan = new Span();
            minTempSpan.SetBinding(Span.TextProperty, new Binding("TempMin"));
            var maxTempSpan = new Span();
            maxTempSpan.SetBinding(Span.TextProperty, new Binding("TempMax"));

            // The label text is built from five spans so that only the two numbers are bound. For
            // example, TempMin 12 and TempMax 20 display as 12, the translated degree text, a
            // slash, 20 and the degree text again.
            var temperatureText = new FormattedString();
            temperatureText.Spans.Add(minTempSpan);
            temperatureText.Spans.Add(new Span { Text = Translate("Label_DegreeSymbol") });
            temperatureText.Spans.Add(new Span { Text = "/" });
            temperatureText.Spans.Add(maxTempSpan);
            temperatureText.Spans.Add(new Span { Text = Translate("Label_DegreeSymbol") });

            var temperatureLabel = new Label
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Style = GetResource<Style>("MonsMediunm_FSize16"),
                TextColor = GetResource<Color>("WhiteColor"),
                VerticalOptions = LayoutOptions.Center,
                FormattedText = temperatureText
            };
            Grid.SetColumn(temperatureLabel, 2);

            // The two Star columns split the width left over after the Auto icon column equally.
            // This keeps the icon centred between the day block and the temperatures.
            var forecastGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            forecastGrid.Children.Add(dayStack);
            forecastGrid.Children.Add(weatherImage);
            forecastGrid.Children.Add(temperatureLabel);

            var forecastFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(8, 8, 0, 8),
                BackgroundColor = GetResource<Color>("PrimaryDarkBlueColor"),
                Content = forecastGrid
            };
            Grid.SetRow(forecastFrame, 0);

            var climateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = GetResource<Color>("ForecastTextGrayColor"),
                VerticalOptions = LayoutOptions.Center
            };
            climateLabel.SetBinding(Label.TextProperty, new Binding("WeatherClimate"));

            var climateFrame = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(10, 0, 10, 20),
                Padding = new Thickness(0, 2),
                HeightRequest = 40,
                BackgroundColor = GetResource<Color>("WhisperColor"),
                CornerRadius = 3,
                Content = climateLabel
            };
            Grid.SetRow(climateFrame, 1);

            // Both rows size to their content, and RowSpacing 0 places the climate frame directly
            // under the forecast frame.
            var rootGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            rootGrid.Children.Add(forecastFrame);
            rootGrid.Children.Add(climateFrame);
            return rootGrid;
        }

        /// <summary>
        /// First tries the page dictionary, skipping it when Resources is null or lacks the key. It
        /// then indexes Application.Current.Resources, which throws if the key is absent there too.
        /// The cast to T throws when the stored object is of another type.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // Runs the translation markup extension directly, passing a null service provider, and
            // casts its result to string.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
