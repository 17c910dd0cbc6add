/*
 * Code-behind for the main page: the constructor builds the XAML, takes its MainPageViewModel from
 * the BindingContext and gives the forecast and radar lists row templates built in code. Appearing
 * and disappearing are passed on to the view model, and the two tap handlers and scrolling all
 * dismiss the tooltip through the view model.
 */
using System;
using System.ComponentModel;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.Views;
using Xamarin.Forms;

namespace Mausam.Mobile
{
    public partial class MainPage : BasePage
    {
        MainPageViewModel viewModel;

        public MainPage()
        {
            try
            {
                InitializeComponent();
                // The cast yields null if the BindingContext is not a MainPageViewModel, so the
                // lifecycle overrides use null-conditional calls.
                viewModel = BindingContext as MainPageViewModel;
                SetItemTemplates();
            }
            catch (Exception ex)
            {
                // Any failure while building the page or its templates is caught and written out
                // rather than rethrown.
                ex.Write();
            }
        }

        /// <summary>
        /// Gives the forecast and radar lists their code-built rows; a forecast row shows only
        /// while its IsWeatherVisible is true (More/Less).
        /// </summary>
        private void SetItemTemplates()
        {
            BindableLayout.SetItemTemplate(forecastList, new DataTemplate(() =>
            {
                var row = CreateForecastItemView();
                row.SetBinding(IsVisibleProperty, nameof(WeatherForecastModel.IsWeatherVisible));
                return row;
            }));
            // Radar rows get no visibility binding, so every item in radarList is always shown.
            BindableLayout.SetItemTemplate(radarList, new DataTemplate(CreateRadarItemView));
        }

        protected override void OnAppearing()
        {
            viewModel?.OnViewAppearing();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            viewModel?.OnViewDisAppearing();
            base.OnDisappearing();
        }


        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            viewModel.OnDismissToolTip(toolTip);
        }

        void TapGestureRecognizer_Tapped_2(object sender, System.EventArgs e)
        {
            viewModel.OnDismissToolTip(toolTip);
        }

        /// <summary>
        /// Scrolling dismisses the tooltip in the same way as a tap.
        /// </summary>
        void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            viewModel.OnDismissToolTip(toolTip);
        }
    }
}
