/*
 * Builds a popup that shows inventory items as a table, with one row per item and one column per
 * configured field. When the page appears, the bound view model loads its data, and then
 * UpdateGrid fills a grid made in code. Each row starts with the item's description and SKU. Each
 * rule in the view model's CfgItems list adds one more value column, and its Description becomes a
 * header label in gridNameLastInv. The finished grid is wrapped in a StackLayout and placed into
 * gridLastInv. A button handler closes the popup.
 */
using System;
using System.Collections.Generic;

using Rg.Plugins.Popup.Pages;
using Realms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryReadPopUpPage : PopupPage
    {
		/// <summary>
		/// Outer container for the data grid. UpdateGrid adds the grid to it and then puts it into
		/// gridLastInv, so the table scrolls or lays out inside that element.
		/// </summary>
		public StackLayout stk;
		/// <summary>
		/// Data grid with one row per inventory item. The constructor gives it two fixed columns,
		/// and UpdateGrid appends one 40-unit column for each rule until the header grid has enough
		/// columns.
		/// </summary>
		public Grid grid;
		
		
		/// <summary>
		/// The dark color is used for data cells. The orange color is used only for the column
		/// header labels.
		/// </summary>
		Color KangarooCellLabel = Color.FromHex("#2A2A2B");
	    Color KanBaseColor1 = Color.FromHex("#F68D2E");

	    /// <summary>
	    /// Shared font size for every label created in UpdateGrid, including headers.
	    /// </summary>
	    private int SampleFontSize = 12;

        /// <summary>
        /// This is null when the BindingContext is not an InventoryReadViewModel. OnAppearing
        /// checks for that, so nothing loads or renders without a matching view model.
        /// </summary>
        ViewModels.InventoryReadViewModel _viewModel => BindingContext as ViewModels.InventoryReadViewModel;

        /// <summary>
        /// The grid is filled on every appearance of the page, not in the constructor, because the
        /// BindingContext is normally set after the page is constructed.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel != null)
            {
                // LoadData must run before UpdateGrid, because UpdateGrid reads
                // EventInventoryCollection and CfgItems and skips rendering if either is null or
                // empty.
                _viewModel.LoadData();

                UpdateGrid();

            }
        }
        /// <summary>
        /// The StackLayout and grid are created before InitializeComponent. The fixed columns are
        /// added after it. This gives UpdateGrid a grid with columns 0 and 1 ready for the
        /// description and SKU.
        /// </summary>
        public InventoryReadPopUpPage()
        {
	        stk = new StackLayout()
	        {
		        Spacing = 0,
		        Padding = new Thickness(5, 5, 5, 5)
	        };
	        
	        grid = new Grid(){ VerticalOptions = LayoutOptions.FillAndExpand,
		        HorizontalOptions = LayoutOptions.FillAndExpand,
		        ColumnSpacing = 5
	        };
	        
            InitializeComponent();
            // Column 0 (200 units) holds the product description and column 1 (100 units) holds
            // the SKU. The rule-driven columns start at index 2.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 200 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 100 });


        }
        
        
        /// <summary>
        /// Pops the topmost page from the popup navigation stack, which closes this popup when it
        /// was the last one pushed.
        /// </summary>
        private async void Button_OnClicked(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.PopAsync();
        }

        /// <summary>
        /// Each item becomes one grid row. Its cells are chosen by matching each rule's FielName
        /// against a fixed set of keys. Every matching rule also writes its Description into row 0
        /// of gridNameLastInv at the same column index, so the header column lines up with its data
        /// column.
        /// </summary>
        private void UpdateGrid()
        {
	        // All four conditions must hold. If there are no items or no rules, the method adds
	        // nothing, and stk is not placed into gridLastInv.
	        if ((_viewModel.EventInventoryCollection != null)
                && (_viewModel.EventInventoryCollection.Count > 0)
                && (_viewModel.CfgItems != null)
                && (_viewModel.CfgItems.Count > 0))
	        {
		        var invs = _viewModel.EventInventoryCollection;
		        var rules = _viewModel.CfgItems;

				// Row index in the data grid, starting at 0 and incremented once per item.
				var row = 0;
				foreach (var invToShow in invs)
				{
                // Column 0 shows the item description, wrapping to at most two lines.
                grid.Children.Add(new Label()
                {
                    Text = invToShow.ProductDescription, 
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    MaxLines = 2,
                    TextColor = KangarooCellLabel,
                    FontSize = SampleFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                }, 0, row);
                // Column 1 shows the item SKU, using the same styling as the description.
                grid.Children.Add(new Label()
                {
                    Text = invToShow.Sku,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    MaxLines = 2,
                    TextColor = KangarooCellLabel,
                    FontSize = SampleFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,

                }, 1, row);
                // colpos restarts at 2 for every item, because columns 0 and 1 already hold the
                // description and SKU. With 3 rules, an item fills columns 2, 3 and 4.
                var rulesCount = rules.Count;
                var colpos = 2;
                foreach (var ruleToShow in rules)
                {
                    //Create Headers
                    ColumnDefinition header = new ColumnDefinition { Width = 40 };
                    // Label for the item's value in the data grid. A new instance is created for
                    // each rule and each item, because a view can be placed in only one cell.
                    Label labelHeader = new Label()
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        MaxLines = 2,
                        TextColor = KangarooCellLabel,
                        FontSize = SampleFontSize,
                        HorizontalTextAlignment = TextAlignment.Start,
                    };
                    // Label for the rule's header text. It is orange and centered, unlike the data
                    // cells.
                    Label labelTextHeader = new Label()
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        MaxLines = 2,
                        TextColor = KanBaseColor1,
                        FontSize = SampleFontSize,
                        HorizontalTextAlignment = TextAlignment.Center,
                    };
                    // Columns are added to both grids together, so their column counts grow in
                    // step. Growth stops once the header grid has more than rulesCount + 1
                    // columns. For example, with 3 rules it stops when gridNameLastInv holds 5
                    // columns.
                    if (gridNameLastInv.ColumnDefinitions.Count <= rulesCount + 1)
                    {
                        gridNameLastInv.ColumnDefinitions.Add(header);
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
                    }


                    //Load Inventories
                    switch (ruleToShow.FielName)
                    {
                        // Each case reads one property of the item, converts it with ToString, and
                        // places it at (colpos, row). It then writes the rule's Description into
                        // the header grid at (colpos, 0). The cases differ only in which property
                        // they read.
                        case "inventory":

                            labelHeader.Text = invToShow.Inventory.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "inventory_start":
                            labelHeader.Text = invToShow.InventoryStart.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "inventory_last":
                            labelHeader.Text = invToShow.InventoryLast.ToString();

                            grid.Children.Add(labelHeader, colpos, row);
                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "inventory_stock":
                            labelHeader.Text = invToShow.InventoryStock.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "inventory_sp":
                            labelHeader.Text = invToShow.InventorySp.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "price":
                            labelHeader.Text = invToShow.Price.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "price_retail":
                            labelHeader.Text = invToShow.PriceRetail.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "price_promo":
                            labelHeader.Text = invToShow.PricePromo.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "order_det":
                            labelHeader.Text = invToShow.OrderDet.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "order_sos":
                            labelHeader.Text = invToShow.OrderSos.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "sales":
                            labelHeader.Text = invToShow.Sales.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "mat_pop":
                            labelHeader.Text = invToShow.MatPop.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "price_shown":
                            labelHeader.Text = invToShow.PriceShown.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "promo_shown":
                            labelHeader.Text = invToShow.PromoShown.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        // The key is matched exactly as spelled. A rule must use "disccount" for
                        // the Disccount property to appear.
                        case "disccount":
                            labelHeader.Text = invToShow.Disccount.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "transfer_order":
                            labelHeader.Text = invToShow.TransferOrder.ToString();

                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        // The key "catalogo" maps to the Catalog property. The key and the
                        // property name differ here.
                        case "catalogo":
                            labelHeader.Text = invToShow.Catalog.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "exhibit":
                            labelHeader.Text = invToShow.Exhibit.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "dealer":
                            labelHeader.Text = invToShow.Dealer.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "line":
                            labelHeader.Text = invToShow.Line.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "mark":
                            labelHeader.Text = invToShow.Mark.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "notes":
                            // ToString is called on Notes directly, as in every other case, so the
                            // property's value is needed to build the label.
                            labelHeader.Text = invToShow.Notes.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "approach_trial":
                            labelHeader.Text = invToShow.ApproachTrial.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                        case "approach_success":
                            labelHeader.Text = invToShow.ApproachSuccess.ToString();
                            grid.Children.Add(labelHeader, colpos, row);

                            labelTextHeader.Text = ruleToShow.Description;
                            gridNameLastInv.Children.Add(labelTextHeader, colpos, 0);
                            break;
                    }

                    // colpos advances even when FielName matches no case. A rule with an unknown
                    // key therefore leaves its column empty in both grids, and the following rules
                    // keep their positions.
                    colpos++;
                }

                // Rows are placed by index only. The code adds no RowDefinitions, so the grid's
                // default row sizing applies to each new row.
                row++;
                }

                //Set Stack
                stk.Children.Add(grid);
				// The data grid goes into stk, and stk goes into gridLastInv. This happens once
				// per call, after all rows have been built.
				gridLastInv.Children.Add(stk);
			}

        }
    }
}
