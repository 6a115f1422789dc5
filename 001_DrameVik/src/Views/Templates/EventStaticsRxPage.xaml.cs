/*
 * Shows per-market statistics for the market chosen in pickerchart as a Syncfusion chart plus a
 * results grid, reading data from whichever of two view models is the binding context. The
 * constructor used sets control (1 for EventPreviewViewModel, 2 for CustomerDetailViewModel, 0 for
 * none), and the picker handler branches on it to choose CreateTable with _viewModel or
 * CreateTable2 with _viewModel2. On every binding context change the picker is set to index 0,
 * whose branch shows one column series bound to datafirsttable and empties the grid. Picking any
 * later index rebuilds griddata row by row from datatable and replaces the chart with a column and
 * a line series over that market's datatest rows. The expander handlers only swap the toggle icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.Expander;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventStaticsRxPage : ContentView
    {
        /// <summary>
        /// Chooses the data source: 1 sends the handlers to _viewModel and CreateTable, while any
        /// other value (2, or 0 from the parameterless constructor) sends them to _viewModel2 and
        /// CreateTable2.
        /// </summary>
        private int control;
        /// <summary>
        /// Both view model properties are casts of BindingContext, so only the one matching the
        /// current context is non-null; the other yields null and dereferencing it would throw.
        /// </summary>
        private EventPreviewViewModel _viewModel => BindingContext as EventPreviewViewModel;
        private CustomerDetailViewModel _viewModel2 => BindingContext as CustomerDetailViewModel;

        public EventStaticsRxPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The argument is not stored; it only sets control to 1, and _viewModel resolves through
        /// whatever BindingContext is assigned later.
        /// </summary>
        public EventStaticsRxPage(EventPreviewViewModel data)
        {
            InitializeComponent();
            control = 1;
        }

        /// <summary>
        /// As above, but control becomes 2 so reads go through _viewModel2.
        /// </summary>
        public EventStaticsRxPage(CustomerDetailViewModel data)
        {
            InitializeComponent();
            control = 2;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Starts each new context on the overview entry; if the index actually changes this
            // raises pickerchart_SelectedIndexChanged, which takes its index-0 branch.
            pickerchart.SelectedIndex = 0;
            if (control == 1)
            {
                // Reads both properties and discards the results, so any effect comes from their
                // getters; done only in the EventPreviewViewModel case.
                _ = _viewModel.SelectedItem;
                _ = _viewModel.datatable;
               
            }
        }

        private async void pickerchart_SelectedIndexChanged(object sender, EventArgs e)
        {
            var pick = (PickerKangaroo)sender;

            // Index 0, and -1 when nothing is selected, fall to the else branch; every higher
            // index is a specific market held as a UserCatalogInfo.
            if (pick.SelectedIndex > 0)
            {

                // The table is built before the chart is rebuilt; CreateTable2 also serves control
                // 0.
                if (control == 1)
                {
                    CreateTable((UserCatalogInfo)pick.SelectedItem);
                }
                else
                {
                    CreateTable2((UserCatalogInfo)pick.SelectedItem);
                }
              
                // Old series are removed so each pick shows only the new column and line pair.
                ChartRx.Series.Clear();

                // Columns plot Value and the line plots Value2, both against Period, so the two
                // series share one category axis.
                var barseries = new ColumnSeries
                {
                    YBindingPath = "Value",
                    XBindingPath = "Period",                 
                    Color = Color.FromHex("#3D8AE9"),
                    EnableTooltip = true,
                    
                };

                var line = new LineSeries
                {
                    YBindingPath = "Value2",
                    XBindingPath = "Period",
                    Color =Color.FromHex("#F68D2E"),

                };

                if (control == 1)
                {
                    // Keeps only datatest rows whose Market string equals the selected Code as
                    // text; both series get the same list, and an empty result leaves an empty
                    // chart.
                    List<EventRxCharts> query = _viewModel.datatest.Where(s => s.Market == ((UserCatalogInfo)pick.SelectedItem).Code.ToString()).ToList(); ;
                    if (query != null)
                    {
                        line.ItemsSource = query;
                        barseries.ItemsSource = query;
                    }
                }
                else
                {
                    List<EventRxCharts> query = _viewModel2.datatest.Where(s => s.Market == ((UserCatalogInfo)pick.SelectedItem).Code.ToString()).ToList(); ;
                    if (query != null)
                    {
                        line.ItemsSource = query;
                        barseries.ItemsSource = query;
                    }
                }

                ChartRx.Series.Add(barseries);
                ChartRx.Series.Add(line);
                griddata.IsVisible = true;


            }
            else
            {
                // Clears columns and children but keeps the row definitions, so the grid is left
                // empty and its visibility is not changed.
                griddata.ColumnDefinitions.Clear();
                griddata.Children.Clear();
                var barseries = new ColumnSeries();
                ChartRx.Series.Clear();
                // The binding resolves the path datafirsttable against the series' binding context
                // rather than using a list read from either view model property.
                barseries.SetBinding(ChartSeries.ItemsSourceProperty, "datafirsttable");
                barseries.YBindingPath = "Value";
                // Here X is Market instead of Period, giving one column per market row.
                barseries.XBindingPath = "Market";
                barseries.Color = Color.FromHex("#3D8AE9");

                ChartRx.Series.Add(barseries);
            }

        }

        /// <summary>
        /// Rebuilds griddata from scratch for one market from _viewModel.datatable: row 0 is the
        /// title, row 1 the headers, and each matching product adds a 20-unit row from row 2 on.
        /// </summary>
        void CreateTable(UserCatalogInfo Market)
        {

            griddata.ColumnDefinitions.Clear();
            griddata.Children.Clear();
            griddata.RowDefinitions.Clear();
            griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });
            griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });
            // Star widths total 1.4, so the name column gets 0.6/1.4, about 43%, and each of the
            // four value columns 0.2/1.4, about 14%.
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            var stck = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.LightGray,
                Children = { new Label { Text = "Tabla de resultados" , HorizontalOptions =LayoutOptions.CenterAndExpand, HorizontalTextAlignment = TextAlignment.Center }} };

            // Spans columns 0 up to 5 and rows 0 up to 1, so the title covers the whole first row.
            griddata.Children.Add(stck, 0, 5, 0, 1);

            // The header row's first cell names the market instead of a fixed column title.
            griddata.Children.Add(new Label { Text = Market.Description }, 0, 1);

            griddata.Children.Add(new Label { Text = "Ms %", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 1, 1);
            griddata.Children.Add(new Label { Text = "Growth", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 2, 1);
            griddata.Children.Add(new Label { Text = "Rx Producto", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 3, 1);
            griddata.Children.Add(new Label { Text = "IE", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 4, 1);



            // p is the last used row; it is incremented before each item is placed, so the first
            // product lands in row 2 and the third in row 4.
            var p = 1;
            List<EventRxTable> query2 = _viewModel.datatable.Where(s => s.Market == Market.Code.ToString()).ToList();
            if (query2 == null)
            {
                return;
            }
            var formattedString = new FormattedString();
            // These two Span objects are reused in every row's formatted text rather than created
            // per row.
            var green = new Span { Text = "▲", TextColor = Color.Green };
            var red = new Span { Text = "▼", TextColor = Color.Red };
            var size = 12;
            // Any exception in the loop is swallowed; rows added before it stay and the grid is
            // still shown.
            try
            {
                foreach (var item in query2)
                {
                    p++;
                    griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });

                    // Column 0 holds the product name; numbers are written with ToString, so they
                    // follow the current culture's format.
                    griddata.Children.Add(new Label { Text = item.Product, FontSize = size }, 0, p);
                    griddata.Children.Add(new Label { Text = item.Ms.ToString(), HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = size }, 1, p);

                    formattedString = new FormattedString();

                    // A growth of 0 gets the red arrow; only values above 0 get the green one.
                    if (item.Growth > 0)
                    {
                        formattedString.Spans.Add(green);
                    }
                    else
                    {
                        formattedString.Spans.Add(red);
                    }

                    // The value follows the arrow after one space, so a growth of 5 shows as ▲ 5.
                    formattedString.Spans.Add(new Span { Text = " " + item.Growth.ToString(), FontSize = size });
                    griddata.Children.Add(new Label { FormattedText = formattedString }, 2, p);
                    griddata.Children.Add(new Label { Text = item.Rx.ToString(), HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = size }, 3, p);
                    
                    formattedString = new FormattedString();

                    // IE compares against 100, not 0: an Evolution of 100 shows red and anything
                    // above it green.
                    if (item.Evolution > 100)
                    {
                        formattedString.Spans.Add(green);
                    }
                    else
                    {
                        formattedString.Spans.Add(red);
                    }

                    formattedString.Spans.Add(new Span { Text = " " + item.Evolution.ToString(),FontSize =size });
                    griddata.Children.Add(new Label { FormattedText = formattedString }, 4, p);

                }
            }
            catch (Exception)
            {
            }

            griddata.IsVisible = true;
            // The second assignment overrides the first, leaving stkGen at FillAndExpand.
            stkGen.VerticalOptions = LayoutOptions.Fill;
            stkGen.VerticalOptions = LayoutOptions.FillAndExpand;
        }

        /// <summary>
        /// Same layout as CreateTable but reads _viewModel2.datatable, uses font size 11 instead of
        /// 12, and has no try block, so an exception in the loop escapes to the picker handler and
        /// the closing visibility and layout steps are skipped.
        /// </summary>
        void CreateTable2(UserCatalogInfo Market)
        {

            griddata.ColumnDefinitions.Clear();
            griddata.Children.Clear();
            griddata.RowDefinitions.Clear();
            griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });
            griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            griddata.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            var stck = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.LightGray,
                Children = { new Label { Text = "Tabla de resultados" , HorizontalOptions =LayoutOptions.CenterAndExpand, HorizontalTextAlignment = TextAlignment.Center }} };

            griddata.Children.Add(stck, 0, 5, 0, 1);

            griddata.Children.Add(new Label { Text = Market.Description }, 0, 1);

            griddata.Children.Add(new Label { Text = "Ms %", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 1, 1);
            griddata.Children.Add(new Label { Text = "Growth", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 2, 1);
            griddata.Children.Add(new Label { Text = "Rx Producto", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 3, 1);
            griddata.Children.Add(new Label { Text = "IE", HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }, 4, 1);

            var p = 1;
            // An empty match leaves only the title and header rows, still shown because the
            // visibility step runs after the loop.
            List<EventRxTable> query2 = _viewModel2.datatable.Where(s => s.Market == Market.Code.ToString()).ToList();
            if (query2 == null)
            {
                return;
            }
            var formattedString = new FormattedString();
            var green = new Span { Text = "▲", TextColor =Color.Green };
            var red = new Span { Text = "▼", TextColor =Color.Red };
            var size = 11;
            foreach (var item in query2)
            {
                p++;
                griddata.RowDefinitions.Add(new RowDefinition { Height = 20 });

                griddata.Children.Add(new Label { Text = item.Product, FontSize = size }, 0, p);
                griddata.Children.Add(new Label { Text = item.Ms.ToString(), HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = size }, 1, p);
                formattedString = new FormattedString();

                if (item.Growth > 0)
                {
                    formattedString.Spans.Add(green);
                }
                else
                {
                    formattedString.Spans.Add(red);
                }

                formattedString.Spans.Add(new Span { Text = " " + item.Growth.ToString(), FontSize = size });
                griddata.Children.Add(new Label { FormattedText = formattedString }, 2, p);
                griddata.Children.Add(new Label { Text = item.Rx.ToString(),HorizontalOptions =LayoutOptions.Center,HorizontalTextAlignment=TextAlignment.Center, FontSize = size }, 3, p);

                formattedString = new FormattedString();

                if (item.Evolution > 100)
                {
                    formattedString.Spans.Add(green);
                }
                else
                {
                    formattedString.Spans.Add(red);
                }

                formattedString.Spans.Add(new Span { Text = " " + item.Evolution.ToString(), FontSize = size });
                griddata.Children.Add(new Label { FormattedText = formattedString }, 4, p);
            }
            griddata.IsVisible = true;
            stkGen.VerticalOptions = LayoutOptions.Fill;
            stkGen.VerticalOptions = LayoutOptions.FillAndExpand;
        }

        /// <summary>
        /// Icon swap only; the collapsed handler restores btnmas.png.
        /// </summary>
        private void ExpRx_Expanded(object sender, ExpandedAndCollapsedEventArgs e)
        {
            BtnRx.Source = "minus_icon.png";
        }

        private void ExpRx_Collapsed(object sender, ExpandedAndCollapsedEventArgs e)
        {
            BtnRx.Source = "btnmas.png";
        }
    }
}
