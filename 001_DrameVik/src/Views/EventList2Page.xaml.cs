/*
 * Code-behind for an event list page, which sets the app's navigation bar color, hides the back
 * button and fills the list with EventListCell rows. Three filter buttons only change colors, so
 * that the pressed one stands out. A segmented control picks whether the view model loads today's,
 * the week's or the cycle's events. Once the page has appeared, changes on the view model can
 * force cycle loading or rebuild the search area. That area is either an autocomplete box filtered
 * by test or a plain entry whose search button runs SearchCommand.
 */
using System;
using DrameVik.ViewModels;
using DrameVik.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.SfAutoComplete.XForms;
using DrameVik.Models;

namespace DrameVik.Views
{
    public partial class EventList2Page : ContentPage
    {
        /// <summary>
        /// Null when BindingContext is not an EventListViewModel; only OnAppearing checks for that
        /// before using it.
        /// </summary>
        EventListViewModel ViewModel => BindingContext as EventListViewModel;

        public EventList2Page()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);

            // lblTitle, lv, the buttons, seg, Search and SearchBtn come from the XAML and exist
            // only after this call.
            InitializeComponent();

            lblTitle.Text = Global.Default.EventListTitle;
            lv.ItemTemplate = new DataTemplate(typeof(EventListCell));

            // The highlight color comes from resource key KangarooGray and the inactive color from
            // KangarooSeparator, so the variable names do not match the keys they read.
            var KangarooSearchButton = (Color)Application.Current.Resources["KangarooGray"];
            var KangarooGray = (Color)Application.Current.Resources["KangarooSeparator"];

            // Each of the three handlers gives its own button the highlight color and the other
            // two the inactive color, so only the last one pressed looks active; none of them
            // loads data.
            btntodos.Clicked += (object sender, EventArgs e) =>
            {
                btntodos.BackgroundColor = KangarooSearchButton;
                btntodos.BorderColor = KangarooSearchButton;
                btnabierto.BackgroundColor = KangarooGray;
                btnabierto.BorderColor = KangarooGray;
                btncerrado.BackgroundColor = KangarooGray;
                btncerrado.BorderColor = KangarooGray;
            };

            btnabierto.Clicked += (object sender, EventArgs e) =>
            {
                btnabierto.BackgroundColor = KangarooSearchButton;
                btnabierto.BorderColor = KangarooSearchButton;
                btntodos.BackgroundColor = KangarooGray;
                btntodos.BorderColor = KangarooGray;
                btncerrado.BackgroundColor = KangarooGray;
                btncerrado.BorderColor = KangarooGray;
            };

            btncerrado.Clicked += (object sender, EventArgs e) =>
            {
                btncerrado.BackgroundColor = KangarooSearchButton;
                btncerrado.BorderColor = KangarooSearchButton;
                btntodos.BackgroundColor = KangarooGray;
                btntodos.BorderColor = KangarooGray;
                btnabierto.BackgroundColor = KangarooGray;
                btnabierto.BorderColor = KangarooGray;
            };
        }

        private async void Seg_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // Index 0 runs the today command without awaiting it, while indexes 1 and 2 are
            // awaited; any other index does nothing.
            switch (seg.SelectedIndex)
            {
                case 0:
                    ViewModel.ExecuteTodayCommand();
                    break;
                case 1:
                    await ViewModel.ExecuteWeekCommand();
                    break;
                case 2:
                    await ViewModel.ExecuteCycleCommand();
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is attached only when the binding context is an EventListViewModel.
            if (ViewModel != null)
                ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            try
            {
                // Clears any row left selected; any exception from this is ignored.
                lv.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }

        void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // A ManualLoading change marks the first search as done, moves the segment to index 2
            // and starts cycle loading without awaiting it.
            if (args.PropertyName == nameof(ViewModel.ManualLoading))
            {
                Global.Default.SearchEventsFirstTime = false;
                seg.SelectedIndex = 2;
                ViewModel.ExecuteCycleCommand();
            }

            // Both controls are built on every change, but only one is placed in Search. Their
            // bindings give no source, so they resolve against the binding context inherited from
            // the page.
            if (args.PropertyName == nameof(ViewModel.SeachAutoFill))
            {
                var autocomplete = ViewModel.SeachAutoFill;

                SfAutoComplete sfauto = new SfAutoComplete
                {
                    DisplayMemberPath = "Description",
                    Watermark = "Buscar",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    SuggestionMode = SuggestionMode.Custom,
                    NoResultsFoundText = "No se encontraron resultados",
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    BorderColor = Color.White,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                sfauto.SelectionChanged += Sfauto_SelectionChanged;

                sfauto.Filter = test;
                sfauto.SetBinding(SfAutoComplete.DataSourceProperty, "NamesCollection", BindingMode.Default);
                sfauto.SetBinding(SfAutoComplete.SelectedItemProperty, "SelectedName", BindingMode.Default);

                KEntry kEntry = new KEntry
                {
                    Placeholder = "Buscar",
                    BackgroundColor = Color.Transparent,
                    FontSize = 16,
                    HeightRequest = 40,
                    Margin = new Thickness(10, 0, 0, 0)
                };

                var tapsearch = new TapGestureRecognizer();
                tapsearch.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SearchCommand"));

                kEntry.SetBinding(Entry.TextProperty, new Binding("SearchText"));

                // With autocomplete on, the button's tap is removed and reloading comes from
                // Sfauto_SelectionChanged instead. Otherwise, a tap runs SearchCommand on
                // SearchText. Clearing first keeps repeated changes from stacking recognizers.
                if (autocomplete != null && autocomplete == true)
                {
                    Search.Content = sfauto;
                    SearchBtn.GestureRecognizers.Clear();
                }
                else
                {
                    Search.Content = kEntry;
                    SearchBtn.GestureRecognizers.Clear();
                    SearchBtn.GestureRecognizers.Add(tapsearch);
                }
            }
        }

        private void Sfauto_SelectionChanged(object sender, Syncfusion.SfAutoComplete.XForms.SelectionChangedEventArgs e)
        {
            // Picking the item whose Code is "0" clears SelectedName before the reload, so
            // LoadData runs with no name selected.
            if (ViewModel.SelectedName != null && ViewModel.SelectedName.Code == "0")
            {
                ViewModel.SelectedName = null;
            }
            ViewModel.LoadData(false,false);
        }

        /// <summary>
        /// These handlers have empty bodies and do nothing when raised.
        /// </summary>
        void SelectionChanged1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
        }

        void Button_Clicked(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Filter for the autocomplete, where the item with Code "0" always passes. For example,
        /// search "ana" and Description "Mariana" give "mariana", which contains "ana", so the item
        /// passes. A null search or null Description throws inside the try and yields false.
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
                    var name = ((UserCatalogInfo)item).Description.ToLower(); var searchTerm = search.ToLower();
                    if (name.Contains(searchTerm))
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
                
            }
            else
            {
                return false;
            }
        }
    }
}
