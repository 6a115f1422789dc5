/*
 * Builds this popup's prescription table in code. On each appearance it asks the view model to
 * load data, then creates a tab view with one tab per entry in ItemsInformation. Each tab scrolls
 * through a stack of per-market grids separated by thin lines. Four CrmConfig entries in section
 * "RXPAG" decide which value columns get a header and cells and what each header says. The
 * finished tab view is appended to stRx, a container declared in XAML, and the close button pops
 * the popup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using DrameVik.ViewModels;
using Syncfusion.XForms.TabView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRxPage : PopupPage
    {
        /// <summary>
        /// Re-evaluated on every access, this is null when BindingContext is unset or holds another
        /// type.
        /// </summary>
        private CustomerRxViewModel _viewModel => BindingContext as CustomerRxViewModel;

        public CustomerRxPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Without a view model nothing is loaded or built, so the popup shows only its XAML
            // content.
            if (_viewModel == null)
            {
                return;
            }

            // LoadData runs first because UpdateGrid reads ItemsInformation, CrmConfig and
            // Quintile from the view model.
            _viewModel.LoadData();

            // UpdateGrid adds a new tab view to stRx on each call rather than replacing an earlier
            // one.
            UpdateGrid();

        }

        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(_viewModel.Markets))
            {
            }
        }

        void UpdateGrid()
        {
            // A null or empty ItemsInformation leaves stRx unchanged.
            if (_viewModel.ItemsInformation == null)
            {
                return;
            }

            if (_viewModel.ItemsInformation.Count == 0)
            {
                return;
            }

            var db = _viewModel.CrmConfig;

            // SingleOrDefault gives null when no entry matches and throws when two or more match
            // the same section and field. A null entry and an entry with Visible false both leave
            // its column without header or cells.
            var config = db.Where(s => (s.CrmSection == "RXPAG" && s.CrmField == "RXRX")).SingleOrDefault();
            // The numbering does not follow column order: config fills column 1 (Rx), config1
            // column 2 (Ms), config3 column 3 (Qtr) and config2 column 4 (Mat).
            var config1 = db.Where(s => (s.CrmSection == "RXPAG" && s.CrmField == "RXMS")).SingleOrDefault();
            var config2 = db.Where(s => (s.CrmSection == "RXPAG" && s.CrmField == "RXMAT")).SingleOrDefault();
            var config3 = db.Where(s => (s.CrmSection == "RXPAG" && s.CrmField == "RXQTR")).SingleOrDefault();


            var st = new SfTabView();

            var idiom = DeviceInfo.Idiom == DeviceIdiom.Phone ? true : false;
            var idiomTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet ? true : false;

            var cdc = new ColumnDefinition();

            // On phones each value column is a fixed 80 units, and the 0.6-star description column
            // takes the remaining width. On tablets and other idioms the star weights add up to
            // 0.6 + 4 × 0.1 = 1.0, so the description gets 60% of the width and each value column
            // 10%.
            if (idiom)
            {
                cdc = new ColumnDefinition { Width = 80 };
            }
            else if (idiomTablet)
            {
                cdc = new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) };
            }
            else
            {
                cdc = new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) };

            }

            // Each item becomes one tab, titled by its Period.
            foreach (var item in _viewModel.ItemsInformation)
            {
                var sv = new ScrollView { Orientation = ScrollOrientation.Vertical };

                var layoutStacks = new StackLayout { Spacing = 3 };
                layoutStacks.HorizontalOptions = LayoutOptions.FillAndExpand;

                // Each market gets its own grid: row 0 holds headers and each prescription below
                // it fills one row.
                foreach (var market in item.Markets)
                {
                    var layouts = new Grid
                    {
                        Padding = new Thickness(4),
                        RowSpacing = 1,
                        ColumnSpacing = 2,
                    };

                    layouts.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) });
                    // The same ColumnDefinition instance is added to all four value columns of
                    // every grid.
                    layouts.ColumnDefinitions.Add(cdc);
                    layouts.ColumnDefinitions.Add(cdc);
                    layouts.ColumnDefinitions.Add(cdc);
                    layouts.ColumnDefinitions.Add(cdc);


                    var mks = new Label();

                    mks.HorizontalOptions = LayoutOptions.StartAndExpand;
                    mks.HorizontalTextAlignment = TextAlignment.Start;
                    mks.TextColor = (Color)Application.Current.Resources["Button1Color"];

                    var fmks = new FormattedString();

                    var spanMks = new Span { Text = market.MarketKey };
                    // The quintile shown for a market is read from its first prescription entry.
                    var spanQ = new Span { Text = "   Q" + market.PrescriptionData[0].quintile, TextDecorations = TextDecorations.Underline };

                    fmks.Spans.Add(spanMks);
                    // The underlined quintile span is appended after the market key only when the
                    // view model's Quintile flag is set.
                    if (_viewModel.Quintile)
                    {
                        fmks.Spans.Add(spanQ);
                    }

                    mks.FormattedText = fmks;

                    layouts.Children.Add(mks, 0, 0);

                    // Header text comes from the config entry's Label, not from a fixed string.
                    if (config != null)
                    {
                        if (config.Visible)
                        {
                            var header1 = new Label { Text = config.Label, TextColor = (Color)Application.Current.Resources["KangarooColor2"], HorizontalTextAlignment = TextAlignment.Center, FontSize = (double)Application.Current.Resources["NoteFontSize"] };
                            layouts.Children.Add(header1, 1, 0);
                        }
                    }

                    if (config1 != null)
                    {
                        if (config1.Visible)
                        {
                            var header2 = new Label { Text = config1.Label, TextColor = (Color)Application.Current.Resources["KangarooColor2"], HorizontalTextAlignment = TextAlignment.Center, FontSize = (double)Application.Current.Resources["NoteFontSize"] };
                            layouts.Children.Add(header2, 2, 0);
                        }
                    }


                    if (config3 != null)
                    {
                        if (config3.Visible)
                        {
                            var header3 = new Label { Text = config3.Label, TextColor = (Color)Application.Current.Resources["KangarooColor2"], HorizontalTextAlignment = TextAlignment.Center, FontSize = (double)Application.Current.Resources["NoteFontSize"] };
                            layouts.Children.Add(header3, 3, 0);
                        }
                    }

                    if (config2 != null)
                    {
                        if (config2.Visible)
                        {
                            var header4 = new Label { Text = config2.Label, TextColor = (Color)Application.Current.Resources["KangarooColor2"], HorizontalTextAlignment = TextAlignment.Center, FontSize = (double)Application.Current.Resources["NoteFontSize"] };
                            layouts.Children.Add(header4, 4, 0);
                        }
                    }


                    // The grid is added to the stack before its data rows, and the rows added
                    // below still appear because it is the same instance.
                    layoutStacks.Children.Add(layouts);

                    // Data rows start at 1 so they sit below the header row.
                    int row = 1;

                    foreach (var data in market.PrescriptionData)
                    {
                        var des = new Label { Text = data.PrescriptionDescription };
                        layouts.Children.Add(des, 0, row);

                        if (config != null)
                        {
                            if (config.Visible)
                            {
                                var rx = new Label { Text = data.Rx.ToString(), HorizontalTextAlignment = TextAlignment.Center };
                                layouts.Children.Add(rx, 1, row);
                            }
                        }

                        if (config1 != null)
                        {
                            if (config1.Visible)
                            {
                                // Market share gets a percent sign appended, so an Ms of 12.5
                                // shows as "12.5%".
                                var ms = new Label { Text = data.Ms.ToString() + "%", HorizontalTextAlignment = TextAlignment.Center };
                                layouts.Children.Add(ms, 2, row);
                            }
                        }

                        if (config3 != null)
                        {
                            if (config3.Visible)
                            {
                                var qtr = new Label { Text = data.Qtr.ToString(), HorizontalTextAlignment = TextAlignment.Center };
                                layouts.Children.Add(qtr, 3, row);
                            }
                        }

                        if (config2 != null)
                        {
                            if (config2.Visible)
                            {
                                var mat = new Label { Text = data.Mat.ToString(), HorizontalTextAlignment = TextAlignment.Center };
                                layouts.Children.Add(mat, 4, row);
                            }
                        }

                        row++;
                    }


                    // A separator line follows every market grid, including the last one in a tab.
                    var boxView = new BoxView
                    {
                        Margin = new Thickness(0, 5, 0, 5),
                        HeightRequest = 1,
                        Opacity = .75,
                        BackgroundColor = (Color)Application.Current.Resources["KangarooSeparator"]
                    };

                    layoutStacks.Children.Add(boxView);
                }

                // The ScrollView lets a tab hold more markets than fit on screen.
                sv.Content = layoutStacks;

                var sti = new SfTabItem();
                sti.Title = item.Period;
                sti.Content = sv;

                st.Items.Add(sti);
            }

            // stRx is the XAML-declared container that hosts the generated tabs.
            stRx.Children.Add(st);


        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // PopAsync removes the topmost popup from the popup stack and closes this page when it
            // is on top.
            await Rg.Plugins.Popup.Services.PopupNavigation.PopAsync();
        }

        private void Button1_OnClicked(object sender, EventArgs e)
        {

        }
    }
}
