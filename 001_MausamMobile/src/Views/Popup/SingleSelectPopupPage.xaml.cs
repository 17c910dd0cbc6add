/*
 * Shows a titled popup list for picking one item, working on the list that
 * GlobalFunctions.DeepCopy builds from the caller's items. The constructor fills that list, then
 * SetPopView binds it and hooks the tap handler. When the OK/Cancel buttons are shown, taps only
 * change the selection and Ok_Tapped passes the list to the callback. Without the buttons, picking
 * a new item calls the callback and closes the popup at once.
 */
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleSelectPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        private ObservableCollection<PopupItem> popupItemsList;
        private string title;
        private Action<ObservableCollection<PopupItem>> onOKClick;
        /// <summary>
        /// The property defaults to false, but the constructor parameter defaults to true and
        /// always overwrites it.
        /// </summary>
        public bool OkCancelButton { get; set; } = false;

        public SingleSelectPopupPage(ObservableCollection<PopupItem> popupItems, string title, Action<ObservableCollection<PopupItem>> onOKClick, bool okCancelButton = true)
        {
            InitializeComponent();

            // This must run before SetPopView, which binds popupItemsList as the ItemsSource.
            GlobalFunctions.DeepCopy(popupItems, ref popupItemsList);
            this.title = title;
            this.onOKClick = onOKClick;
            OkCancelButton = okCancelButton;
            okcancel.IsVisible = OkCancelButton;
            SetPopView();
        }

        private void SetPopView()
        {
            TitleLabel.Text = title;
            OptionsListView.ItemTapped += OptionsListView_ItemTapped;
            OptionsListView.ItemsSource = popupItemsList;
        }

        private void OptionsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string selectedTitle = string.Empty;

            // If several items are selected, the last one's title wins. If none is selected, the
            // title stays empty.
            foreach (var item in popupItemsList)
            {
                if (item.IsSelected)
                {
                    selectedTitle = item.Title;
                }
            }

            PopupItem tappedItem = e.Item as PopupItem;

            // Tapping the item already selected does nothing, so a tap can't clear the selection.
            if (tappedItem.Title == selectedTitle)
            {
                return;
            }
            else
            {
                if (!tappedItem.IsSelected)
                {
                    // Clearing every item first keeps at most one item selected.
                    popupItemsList.ForEach(item => item.IsSelected = false);
                    tappedItem.IsSelected = true;

                    if (!OkCancelButton)
                    {
                        onOKClick.Invoke(popupItemsList);
                        Navigation.PopPopupAsync(true);
                    }
                }
                else
                {
                    tappedItem.IsSelected = false;
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Navigation.PopPopupAsync();
            // Returning true stops the platform's default back handling.
            return true;

        }

        protected override bool OnBackgroundClicked()
        {
            Navigation.PopPopupAsync();
            return base.OnBackgroundClicked();

        }

        void Cancel_Tapped(object sender, EventArgs e)
        {
            Navigation.PopPopupAsync();
        }

        async void Ok_Tapped(object sender, EventArgs e)
        {
            onOKClick.Invoke(popupItemsList);
            // Unlike Cancel, which pops one popup, this closes every open popup.
            await Navigation.PopAllPopupAsync();
        }
    }
}
