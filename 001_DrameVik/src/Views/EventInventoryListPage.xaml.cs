/*
 * Shows an event's inventory list, bound through BindingContext to an EventInventoryListViewModel.
 * Choosing a catalog entry in the autocomplete scrolls the list to the inventory row with the same
 * product id and makes it the view model's selected item. On back, it passes whether any row was
 * modified to the view model returned by App.NavReference.GetLastViewModel(), then closes.
 */
using System;
using System.Linq;
using Syncfusion.SfAutoComplete.XForms;
using DrameVik.Models;
using Xamarin.Forms.Internals;

using Xamarin.Forms;
using DrameVik.ViewModels;
using SelectionChangedEventArgs = Syncfusion.SfAutoComplete.XForms.SelectionChangedEventArgs;

namespace DrameVik.Views
{
    public partial class EventInventoryListPage : ContentPage
    {
        /// <summary>
        /// Null until a BindingContext of this type is set.
        /// </summary>
        private EventInventoryListViewModel _viewModel => (BindingContext as EventInventoryListViewModel);

        public EventInventoryListPage()
        {
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }

        void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Clears the list's own selection so no row stays highlighted there.
            listview1.SelectedItem = null;
        }

        void autoComplete1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Value != null)
            {
                try
                {
                    var prod = (UserCatalogInfo)e.Value;
                    // Yields null when no product id matches; more than one match throws, which
                    // the empty catch ignores.
                    var Inventory = _viewModel.EventInventoryCollection.Where(s => s.ProductId == prod.Code.ToInt()).SingleOrDefault();
                    var index = listview1.DataSource.DisplayItems.IndexOf(Inventory);
                    listview1.LayoutManager.ScrollToRowIndex(index, Syncfusion.ListView.XForms.ScrollToPosition.Center, true);
                    _viewModel.SelectedItem = Inventory;
                }
                catch { }
            }
        }

        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            // True if at least one item has ItWasModified2 set, e.g. one flagged item out of ten
            // gives true.
            var SaveOrder = _viewModel.EventInventoryCollection.Where(s => s.ItWasModified2).Count() > 0;
            ((EventEditViewModel)App.NavReference.GetLastViewModel()).validateinventory(SaveOrder);

            _viewModel.CloseCommand();
        }
    }
}
