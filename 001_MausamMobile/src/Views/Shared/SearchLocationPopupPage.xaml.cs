/*
 * A popup page that filters a list of locations as the user types, switching the list between the
 * full set held by the view model and a filtered subset. The constructor takes the view model from
 * the binding context the XAML sets, and OnAppearing asks it to load the data. Each text change
 * then updates the view model's icon and list visibility flags.
 */
using System;
namespace Mausam.Mobile.Views.Shared
{
using System.Collections.Generic;
using System.Linq;
using GlobalHelpers;
using Models;
using Rg.Plugins.Popup.Pages;
using TranslateLanguage;
using ViewModels.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SearchLocationPopupPage : PopupPage
{
    /// <summary>
    /// Taken from the binding context; every handler below reads and writes through it.
    /// </summary>
    SearchLocationPopupPageViewModel searchLocationPopupPageViewModel;
    public SearchLocationPopupPage()
    {
        try
        {
            InitializeComponent();
            searchLocationPopupPageViewModel = BindingContext as SearchLocationPopupPageViewModel;
            searchLocationPopupPageViewModel.SearchIconVisibility = true;
        }
        catch (Exception ex)
        {
            GlobalHelpers.ErrorHelper.Write(ex);
        }
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on each appearance, so SearchLocationData is reloaded before the user types.
        searchLocationPopupPageViewModel.LoadSearchDataCommand.Execute(null);
    }
    void SearchBar_OntextChange(object sender, TextChangedEventArgs e)
    {
        // Empty or whitespace-only text restores the full list and shows the search icon instead
        // of the clear icon.
        if (string.IsNullOrWhiteSpace(e.NewTextValue))
        {
            searchLocationPopupPageViewModel.SearchText = string.Empty;
            stateListView.ItemsSource = searchLocationPopupPageViewModel.SearchLocationData;
            searchLocationPopupPageViewModel.ClearIconVisibility = false;
            searchLocationPopupPageViewModel.SearchIconVisibility = true;
            searchLocationPopupPageViewModel.ListViewVisibility = true;
        }
        else
        {
            searchLocationPopupPageViewModel.ClearIconVisibility = true;
            searchLocationPopupPageViewModel.SearchIconVisibility = false;
            // Only trailing spaces are trimmed, so "Pune " matches like "pune", but a leading
            // space stays part of the substring searched for.
            string searchedString = e.NewTextValue.TrimEnd().ToLower();

            List<LocationModel> matchingLocations = null;
            // The two conditions are complementary, so exactly one filter runs; null
            // SearchLocationData leaves matchingLocations null.
            if (Singleton.Instanance.UserDetailsModel.PreferredLanguage != GlobalConstants.EnglishLanguageShortCode)
            {
                matchingLocations = searchLocationPopupPageViewModel.SearchLocationData?.
                  Where(i => i.StationName_Regional.ToLower().Contains(searchedString)).ToList();
            }
            if (Singleton.Instanance.UserDetailsModel.PreferredLanguage == GlobalConstants.EnglishLanguageShortCode)
            {
                matchingLocations = searchLocationPopupPageViewModel.SearchLocationData?.
                 Where(i => i.Station.ToLower().Contains(searchedString)).ToList();
            }

            // With no match the list is hidden but keeps its previous ItemsSource.
            if (matchingLocations != null && matchingLocations.Count > 0)
            {
                searchLocationPopupPageViewModel.ListViewVisibility = true;
                stateListView.ItemsSource = matchingLocations;
            }
            else
            {
                searchLocationPopupPageViewModel.ListViewVisibility = false;
            }
        }
    }
}
}
