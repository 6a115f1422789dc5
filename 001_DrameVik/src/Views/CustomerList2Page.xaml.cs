/*
 * Code-behind for a customer list page that adds behaviour the markup doesn't set: a Syncfusion
 * list view, three toggle buttons that only change their own colors, and a search area whose
 * control is swapped at run time. Once the page appears, it listens to the view model's
 * PropertyChanged. Each change of SeachAutoFill rebuilds the search control: an SfAutoComplete
 * that reloads data when a suggestion is picked, or a plain KEntry whose text is bound and whose
 * search runs through a tap on SearchBtn. The view model comes from the BindingContext, so all of
 * this needs a CustomersPageModel there.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Realms;
using System.ComponentModel;
using Syncfusion.ListView.XForms;
using static DrameVik.Global;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms.Xaml;
using Syncfusion.SfAutoComplete.XForms;
using DrameVik.Views.Templates;

namespace DrameVik.Views
{
    public partial class CustomerList2Page : ContentPage
    {
        /// <summary>
        /// Null whenever the BindingContext is not a CustomersPageModel.
        /// </summary>
        private CustomersPageModel _viewModel
        {
            get { return this.BindingContext as CustomersPageModel; }
        }

        public CustomerList2Page()
        {
            (Application.Current as App).MainPageReference.BarBackgroundColor =
    (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            this.lblTitle.Text = Default.EventListTitle; lv.ItemTemplate = new DataTemplate(typeof(Templates.CustomerListCell));

            // Both colors are read once here and captured by the three click lambdas below.
            var KangarooSearchButton = (Color)Xamarin.Forms.Application.Current.Resources["KangarooBaseColor1"];
            var KangarooGray = (Color)Xamarin.Forms.Application.Current.Resources["KangarooBaseColor2"];

            // The three buttons act as a single-choice group: the clicked one takes the highlight
            // color and the other two go gray. Nothing here filters the list.
            this.btntodos.Clicked += (object sender, EventArgs e) =>
            {

                btntodos.BackgroundColor = KangarooSearchButton;
                btntodos.BorderColor = KangarooSearchButton;
                btnabierto.BackgroundColor = KangarooGray;
                btnabierto.BorderColor = KangarooGray;
                btncerrado.BackgroundColor = KangarooGray;
                btncerrado.BorderColor = KangarooGray;
            };

            this.btnabierto.Clicked += (object sender, EventArgs e) =>
            {
                btnabierto.BackgroundColor = KangarooSearchButton;
                btnabierto.BorderColor = KangarooSearchButton;
                btntodos.BackgroundColor = KangarooGray;
                btntodos.BorderColor = KangarooGray;
                btncerrado.BackgroundColor = KangarooGray;
                btncerrado.BorderColor = KangarooGray;

            };

            this.btncerrado.Clicked += (object sender, EventArgs e) =>
            {
                btncerrado.BackgroundColor = KangarooSearchButton;
                btncerrado.BorderColor = KangarooSearchButton;
                btntodos.BackgroundColor = KangarooGray;
                btntodos.BorderColor = KangarooGray;
                btnabierto.BackgroundColor = KangarooGray;
                btnabierto.BorderColor = KangarooGray;

            };

            // Lets the view model block selection while it is loading.
            lv.SelectionChanging += ListView_SelectionChanging;

        }

        private void SelectionChanged1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
        }

        void ListView_SelectionChanging(object sender, ItemSelectionChangingEventArgs e)
        {
            if (_viewModel.IsBusy) e.Cancel = true;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing the handler before adding it keeps one subscription, even though
            // OnAppearing runs each time the page comes back.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            }
            try
            {
                this.lv.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as a literal string, so it must stay spelled exactly as
            // the view model raises it.
            if (e.PropertyName == "SeachAutoFill")
            {


                bool? autofill = this._viewModel.SeachAutoFill;

                // A new control is built on every change and attached to Search, so the path-only
                // bindings below resolve against the page's inherited BindingContext.
                var sfauto = new SfAutoComplete
                {
                    DisplayMemberPath = "Description",
                    Watermark = "Buscar complete",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    SuggestionMode = SuggestionMode.Custom,
                    NoResultsFoundText = "No se encontraron resultados",
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    BorderColor = Color.White,
                    Margin = new Thickness(10, 0, 0, 0)

                };

                sfauto.SelectionChanged += Sfauto_SelectionChanged;

                // Suggestions are chosen by the test method, because SuggestionMode is Custom.
                sfauto.Filter = test;
                sfauto.SetBinding(SfAutoComplete.DataSourceProperty, "NamesCollection");
                sfauto.SetBinding(SfAutoComplete.SelectedItemProperty, "SelectedName");

                var normalEntry = new KEntry
                {
                    Placeholder = "Buscar",
                    BackgroundColor = Color.Transparent,
                    FontSize = 16,
                    HeightRequest = 40,
                    Margin = new Thickness(10, 0, 0, 0),
                };


                TapGestureRecognizer SearchCommand = new TapGestureRecognizer();
                SearchCommand.SetBinding(TapGestureRecognizer.CommandProperty, "SearchCommand");
                normalEntry.SetBinding(Entry.TextProperty, "SearchText");



                // A null value takes the plain-entry branch, the same as false.
                if (autofill == true)
                {


                    Search.Content = sfauto;
                    // In autocomplete mode the button has no tap recognizer, so searching runs
                    // only through Sfauto_SelectionChanged.
                    SearchBtn.GestureRecognizers.Clear();
                }
                else
                {
                    Search.Content = normalEntry;
                    // Clearing first means repeated toggles never stack more than one
                    // SearchCommand recognizer on the button.
                    SearchBtn.GestureRecognizers.Clear();
                    SearchBtn.GestureRecognizers.Add(SearchCommand);
                }

            }
        }


        private void Sfauto_SelectionChanged(object sender, Syncfusion.SfAutoComplete.XForms.SelectionChangedEventArgs e)
        {
            if (_viewModel.SelectedName != null)
            {
                // A selection with code "0" is cleared instead of kept. LoadData(true) then runs
                // for every selection.
                if (_viewModel.SelectedName.Code == "0")
                {
                    _viewModel.SelectedName = null;
                    
                }

            }
            _viewModel.LoadData(true);
        }






        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }



        /// <summary>
        /// Custom suggestion filter: an item with code "0" always matches, and any other item
        /// matches when its Description contains the search text, ignoring case. A null item gives
        /// false.
        /// </summary>
        public bool test(string search, object item)
        {

            if (item != null)
            {
                if (((UserCatalogInfo)item).Code == "0")
                {
                    return true;
                }
                try
                {
                    // Example: searching "ANA" against "Mariana" compares "mariana" with "ana" and
                    // returns true.
                    var sourcename = ((UserCatalogInfo)item).Description.ToLower();
                    string TextSearch = search.ToLower();
                    if (sourcename.Contains(TextSearch))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any exception here, such as a null Description or a null search string,
                    // leaves the item out instead of throwing.
                    return false;
                }

            }

            return false;
        }

    }
}
