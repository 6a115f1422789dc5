/*
 * Code-behind for a Syncfusion SfDataGrid page that lists EventInventoryModel rows from an
 * EventInventoryViewModel taken from BindingContext. When a row is selected, up to three derived
 * columns (Calculate1, Calculate2 and Calculate3) are filled in for that row. Each column uses a
 * formula string held by the view model, in the form field,operator,field, and Calculate2 and
 * Calculate3 can build on columns computed earlier in the same call. The grid is shown once the
 * view model reports IsComplete equal to 1, which OnAppearing starts listening for. Two buttons
 * page the grid sideways two columns at a time and toggle image3 and image4 at the ends of that
 * range.
 */
using System;
using System.ComponentModel;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;
using DrameVik.Models;
using DrameVik.Views;
using DrameVik.ViewModels;
using System.Reflection;

namespace DrameVik.Views
{
    public partial class EventInventoryPage : ContentPage
    {
        /// <summary>
        /// Sets the navigation bar colour from the app resource dictionary and hides the back
        /// button. The ResourceDictionary indexer throws KeyNotFoundException if the key is
        /// missing. The grid handlers are attached after InitializeComponent because dataGrid is a
        /// XAML-generated field that is assigned there, so subscribing earlier would dereference
        /// null.
        /// </summary>
        public EventInventoryPage()
        {
            (App.Current as App).MainPageReference.BarBackgroundColor = (Xamarin.Forms.Color)App.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            dataGrid.SelectionChanged += DataGrid_SelectionChanged;
            dataGrid.QueryRowHeight += DataGrid_QueryRowHeight;

            dataGrid.HorizontalScrollBarVisibility = true;
            dataGrid.GridStyle = new CustomStyle();
            ver = false;
        }
        /// <summary>
        /// Recomputes the selected row's derived columns on every selection change. For each column
        /// whose SCalculate flag is false, it splits the matching propcalculate string into a left
        /// field name, an operator and a right field name. It then reads those two properties from
        /// the newly selected row and writes the result as text into that row's CalculateN. Columns
        /// are handled in the order 1, 2, 3, so a later formula that names Calculate1 or Calculate2
        /// sees the value just written for this row.
        /// </summary>
        void DataGrid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            // -1 is the "not found" marker: both operands start at -1, and a result is written
            // only when both have moved off it. A field whose real value is exactly -1 is
            // therefore treated like an unknown name and leaves the column unchanged.
            int dat = -1;
            dataGrid.HorizontalScrollBarVisibility = true;
            // Column sizing is refreshed here, before any of the calculated values below are
            // written.
            dataGrid.GridColumnSizer.Refresh(true);
            // When SCalculate1 is true this block is skipped and Calculate1 keeps whatever it
            // already holds; the column 2 and column 3 formulas below then read that existing
            // text.
            if (!_viewModel.SCalculate1) //si no está activo el flag
            {
                // Only the first entry of AddedItems is used, so when several rows are added to
                // the selection at once, only one of them is recalculated.
                EventInventoryModel datacal = (e.AddedItems[0] as EventInventoryModel);
                PropertyInfo[] p2 = datacal.GetType().GetProperties(); //obtengo la propiedades
                // The formula needs at least three comma-separated parts, for example
                // Inventory,-,Sales; fewer parts make a[1] or a[2] throw IndexOutOfRangeException.
                // Parts are not trimmed, so a space around a name or operator stops it from
                // matching.
                string[] a = _viewModel.propcalculate1.Split(',');
                decimal? valor1 = dat, valor2 = dat;
                // The row's position is used for the write-back. IndexOf returns -1 when the row
                // is not in the collection, and the indexer below then throws.
                int indexcalculate1 = _viewModel.EventInventoryCollection.IndexOf(datacal);

                // Names are compared with ==, which is case-sensitive, so the formula must use the
                // exact property spelling, such as InventoryStart.
                var name1 = a[0];
                var operacion = a[1];
                var name2 = a[2];

                // Reflection only supplies the property list; each name is checked against a fixed
                // set of fields that are read directly. A name that matches a public property
                // outside that set, or no property at all, leaves its operand at -1. If name1 and
                // name2 are the same field, both operands get the same value, so x,-,x gives 0.
                foreach (var propiedadActual in p2)
                {
                    if (name1 == propiedadActual.Name)
                    {
                        if (propiedadActual.Name == "Inventory")
                        {
                            valor1 = datacal.Inventory.ToDecimalSafe();
                        }
                    }
                    if (name2 == propiedadActual.Name)
                    {

                        if (propiedadActual.Name == "Inventory")
                        {
                            valor2 = datacal.Inventory.ToDecimalSafe();
                        }
                    }



                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor1 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor2 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor1 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor2 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor1 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor2 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor1 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor2 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor1 = datacal.Price.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor2 = datacal.Price.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor1 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor2 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor1 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor2 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor1 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor2 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor1 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor2 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor1 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor2 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor1 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor2 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor1 = datacal.Exhibit.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor2 = datacal.Exhibit.ToDecimalSafe();
                    }
                }

                // Worked example: with the formula Inventory,-,Sales and the two fields converting
                // to 10 and 4, the subtraction branch writes "6" into Calculate1. An operator
                // other than exactly +, -, * or / matches no branch, and nothing is written.
                if (operacion == "+")
                {

                    if (valor1 != dat && valor2 != dat)
                    {
                        // The decimal result is stored as text formatted with the current culture,
                        // so 2.5 may appear as "2.5" or "2,5".
                        _viewModel.EventInventoryCollection[indexcalculate1].Calculate1 = (valor1 + valor2).ToString();
                    }
                }

                if (operacion == "-")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[indexcalculate1].Calculate1 = (valor1 - valor2).ToString();
                    }
                }
                if (operacion == "*")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[indexcalculate1].Calculate1 = (valor1 * valor2).ToString();
                    }
                }
                if (operacion == "/")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        // A zero divisor skips the write, leaving Calculate1 at its previous text
                        // instead of throwing DivideByZeroException. For 10 / 4 the stored text is
                        // 2.5 in a culture that uses a dot.
                        if (valor2 != 0.0m)
                        {
                            _viewModel.EventInventoryCollection[indexcalculate1].Calculate1 = (valor1 / valor2).ToString();
                        }
                    }
                }

            }
            //calculando columna 2
            if (!_viewModel.SCalculate2)
            {
                // Same steps as column 1, driven by propcalculate2, with Calculate1 also accepted
                // as an operand.
                EventInventoryModel datacal = (e.AddedItems[0] as EventInventoryModel);
                PropertyInfo[] p2 = datacal.GetType().GetProperties();
                string[] a = _viewModel.propcalculate2.Split(',');
                // Operands are reset to -1 for each column, so a value found for column 1 never
                // carries into column 2.
                decimal? valor1 = dat, valor2 = dat;
                int index = _viewModel.EventInventoryCollection.IndexOf(datacal);

                string name1 = a[0];
                var operacion = a[1];
                string name2 = a[2];

                foreach (var propiedadActual in p2)
                {

                    if (name1 == propiedadActual.Name)
                    {

                        if (propiedadActual.Name == "Inventory")
                        {
                            valor1 = datacal.Inventory.ToDecimalSafe();
                        }
                    }
                    if (name2 == propiedadActual.Name)
                    {

                        if (propiedadActual.Name == "Inventory")
                        {
                            valor2 = datacal.Inventory.ToDecimalSafe();
                        }
                    }


                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor1 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor2 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor1 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor2 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor1 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor2 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor1 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor2 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor1 = datacal.Price.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor2 = datacal.Price.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor1 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor2 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor1 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor2 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor1 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor2 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor1 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor2 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor1 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor2 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor1 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor2 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor1 = datacal.Exhibit.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor2 = datacal.Exhibit.ToDecimalSafe();
                    }
                    // Calculate1 is read back from this row's stored text, which column 1 may have
                    // just rewritten above. Null or empty text leaves the operand at -1, so
                    // nothing is written. Text that is not a number in the current culture makes
                    // Convert.ToDecimal throw FormatException.
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Calculate1")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate1))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate1);
                            valor1 = c1;
                        }
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Calculate1")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate1))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate1);
                            valor2 = c1;
                        }
                    }
                }

                // Example: if Calculate1 holds "6" and the formula is Calculate1,*,Price with
                // Price converting to 2.5, Calculate2 becomes "15.0". Decimal multiplication keeps
                // the scale of its operands, which is why the trailing zero appears.
                if (operacion == "+")
                {

                    if (valor1 != dat && valor2 != dat)
                    {

                        _viewModel.EventInventoryCollection[index].Calculate2 = (valor1 + valor2).ToString();
                    }
                }


                if (operacion == "-")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[index].Calculate2 = (valor1 - valor2).ToString();
                    }
                }
                if (operacion == "*")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[index].Calculate2 = (valor1 * valor2).ToString();
                    }
                }
                if (operacion == "/")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        // As in column 1, a zero divisor leaves Calculate2 unchanged.
                        if (valor2 != 0.0m)
                        {
                            _viewModel.EventInventoryCollection[index].Calculate2 = (valor1 / valor2).ToString();
                        }
                    }
                }
            }

            // Column 3 accepts every operand that column 2 does, plus Calculate2. A chain such as
            // Calculate1 feeding Calculate2 feeding Calculate3 is therefore resolved within one
            // selection event.
            if (!_viewModel.SCalculate3)
            {
                EventInventoryModel datacal = (e.AddedItems[0] as EventInventoryModel);
                PropertyInfo[] p2 = datacal.GetType().GetProperties();
                string[] a = _viewModel.propcalculate3.Split(',');

                decimal? valor1 = dat, valor2 = dat;
                int index = _viewModel.EventInventoryCollection.IndexOf(datacal);

                string name1 = a[0];
                var operacion = a[1];
                string name2 = a[2];

                foreach (var propiedadActual in p2)
                {

                    if (name1 == propiedadActual.Name)
                    {

                        if (propiedadActual.Name == "Inventory")
                        {
                            valor1 = datacal.Inventory.ToDecimalSafe();
                        }
                    }
                    if (name2 == propiedadActual.Name)
                    {

                        if (propiedadActual.Name == "Inventory")
                        {
                            valor2 = datacal.Inventory.ToDecimalSafe();
                        }
                    }


                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor1 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStart")
                    {
                        valor2 = datacal.InventoryStart.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor1 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryLast")
                    {
                        valor2 = datacal.InventoryLast.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor1 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventoryStock")
                    {
                        valor2 = datacal.InventoryStock.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor1 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "InventorySp")
                    {
                        valor2 = datacal.InventorySp.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor1 = datacal.Price.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Price")
                    {
                        valor2 = datacal.Price.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor1 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PriceRetail")
                    {
                        valor2 = datacal.PriceRetail.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor1 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "PricePromo")
                    {
                        valor2 = datacal.PricePromo.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor1 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderDet")
                    {
                        valor2 = datacal.OrderDet.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor1 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "OrderSos")
                    {
                        valor2 = datacal.OrderSos.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor1 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Sales")
                    {
                        valor2 = datacal.Sales.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor1 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "TransferOrder")
                    {
                        valor2 = datacal.TransferOrder.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor1 = datacal.Exhibit.ToDecimalSafe();
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Exhibit")
                    {
                        valor2 = datacal.Exhibit.ToDecimalSafe();
                    }
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Calculate1")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate1))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate1);
                            valor1 = c1;
                        }
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Calculate1")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate1))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate1);
                            valor2 = c1;
                        }
                    }
                    // Calculate2 follows the same empty-text and parse rules as Calculate1 above.
                    if (name1 == propiedadActual.Name && propiedadActual.Name == "Calculate2")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate2))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate2);
                            valor1 = c1;
                        }
                    }
                    if (name2 == propiedadActual.Name && propiedadActual.Name == "Calculate2")
                    {
                        if (!String.IsNullOrEmpty(_viewModel.EventInventoryCollection[index].Calculate2))
                        {
                            decimal c1 = Convert.ToDecimal(_viewModel.EventInventoryCollection[index].Calculate2);
                            valor2 = c1;
                        }
                    }
                }

                if (operacion == "+")
                {

                    if (valor1 != dat && valor2 != dat)
                    {

                        _viewModel.EventInventoryCollection[index].Calculate3 = (valor1 + valor2).ToString();
                    }
                }


                if (operacion == "-")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[index].Calculate3 = (valor1 - valor2).ToString();
                    }
                }
                if (operacion == "*")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        _viewModel.EventInventoryCollection[index].Calculate3 = (valor1 * valor2).ToString();
                    }
                }
                if (operacion == "/")
                {
                    if (valor1 != dat && valor2 != dat)
                    {
                        // As with the other columns, a zero divisor leaves Calculate3 unchanged.
                        if (valor2 != 0.0m)
                        {
                            _viewModel.EventInventoryCollection[index].Calculate3 = (valor1 / valor2).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the view model from BindingContext on every access. It is null when no context
        /// is set or the context is of another type; the selection and button handlers dereference
        /// it without a check.
        /// </summary>
        EventInventoryViewModel _viewModel => BindingContext as EventInventoryViewModel;
        /// <summary>
        /// Subscribes to view-model property changes when the page appears, provided a view model
        /// is already bound at that moment.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }
        /// <summary>
        /// Reacts only to IsComplete. When it equals 1, the grid is shown and its column widths are
        /// recalculated for the loaded rows. Other IsComplete values and other property names
        /// change nothing here.
        /// </summary>
        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(_viewModel.IsComplete))
            {
                if (_viewModel.IsComplete == 1)
                {
                    //Here manage the Loading Indicator & your Grid Visibility  
                    dataGrid.IsVisible = true;
                    dataGrid.GridColumnSizer.Refresh(true);
                }
            }
        }
        /// <summary>
        /// Row index 0 keeps the grid's default height. Every other row takes the height that
        /// GetRowHeight reports for it, and setting Handled tells the grid to use that value.
        /// </summary>
        private void DataGrid_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            dataGrid.HorizontalScrollBarVisibility = true;
            if (e.RowIndex != 0)
            {
                e.Height = this.dataGrid.GetRowHeight(e.RowIndex);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Ends any cell edit in progress, so the value being typed is committed to the bound row.
        /// </summary>
        void Save_Clicked(object o, EventArgs e)
        {
            dataGrid.EndEdit();
        }
        /// <summary>
        /// CloseCommand is called in both branches, so the outcome does not depend on EnableEdit; a
        /// null _viewModel here throws NullReferenceException.
        /// </summary>
        void OnBackButtonPressed(object sender, EventArgs e)
        {
            if (_viewModel.EnableEdit)
            {
                _viewModel.CloseCommand();
            }

            else
                _viewModel.CloseCommand();
        }

        /// <summary>
        /// Reading isreturn yields true in every case. Assigning false runs the setter, which
        /// assigns true; that nested call sees true and does nothing, so no state changes either
        /// way.
        /// </summary>
        public bool isreturn
        {
            get
            {
                return true;
            }
            set
            {
                if (value == false)
                {
                    isreturn = true;
                }
            }
        }

        /// <summary>
        /// IndexStatus is the column index that the paging buttons scroll to. Starting from 0, the
        /// buttons move it in steps of 2 between 0 and 12.
        /// </summary>
        public int IndexStatus { get; set; }
        /// <summary>
        /// Set to false in the constructor, and the private setter keeps changes inside this class.
        /// </summary>
        public bool ver { get; private set; }


        /// <summary>
        /// Pages the grid back by two columns. At 0 it stays at 0 and hides image3; otherwise it
        /// steps back by 2 and shows image4. Trace: 12, 10, and so on down to 2, then 0, and a
        /// further click at 0 hides image3. The grid then scrolls, with animation, so that column
        /// IndexStatus sits at the start of the view.
        /// </summary>
        private void KButton_Clicked(object sender, EventArgs e)
        {
            if (IndexStatus == 0)
            {
                image3.IsVisible = false;
                IndexStatus = 0;
            }
            else
            {
                IndexStatus = IndexStatus - 2;
                image4.IsVisible = true;
            }
            dataGrid.ScrollToColumnIndex(IndexStatus, true, ScrollToPosition.Start);
        }

        /// <summary>
        /// Pages the grid forward by two columns. From 0 it jumps to 2 without touching the images.
        /// From 2 through 10 it adds 2 and shows image3, so the largest value reached is 12. Above
        /// 10 it only hides image4, and the index stays where it is. The same ScrollToColumnIndex
        /// call then aligns that column to the start of the view.
        /// </summary>
        private void KButton_Clicked_1(object sender, EventArgs e)
        {

            if (IndexStatus == 0)
            {
                IndexStatus = 2;

            }
            else
            {
                if (IndexStatus <= 10)
                {
                    IndexStatus = IndexStatus + 2;
                    image3.IsVisible = true;
                }
                else
                {
                    image4.IsVisible = false;
                }
            }

            dataGrid.ScrollToColumnIndex(IndexStatus, true, ScrollToPosition.Start);
        }

        /// <summary>
        /// Awaits a vertical scroll of a newly created ScrollView to offset cuanto, then shows an
        /// alert after that scroll completes. Because the method is async void, exceptions from
        /// either await are not returned to the caller.
        /// </summary>
        private async void moverScroll(int cuanto)
        {
            await new ScrollView().ScrollToAsync(0, cuanto, true);
            await DisplayAlert("ver", "Llegamos", "aceptar");
        }
        private void dataGrid_ScrollStateChanged_1(object sender, ScrollStateChangedEventArgs e)
        {
            var method = e.ScrollState;
        }
    }
}
