/*
 * Code-behind for a customer relation edit page that normalises editor text, passes a
 * double-tapped grid row to the bound view model's ValidateRelation, and sizes grid rows from
 * their content.
 */
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.SfDataGrid.XForms;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRelationEditPage : ContentPage
    {
        /// <summary>
        /// Evaluates to null when BindingContext is not a CustomerRelationEditViewModel.
        /// </summary>
        private CustomerRelationEditViewModel _viewModel => BindingContext as CustomerRelationEditViewModel;

        public CustomerRelationEditPage()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, because that call creates dataGrid from the
            // XAML.
            dataGrid.QueryRowHeight += DataGrid_QueryRowHeight;
        }

        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Editor).Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
        }

        private void dataGrid_GridDoubleTapped(object sender, Syncfusion.SfDataGrid.XForms.GridDoubleTappedEventArgs e)
        {
            var seldCell = e.RowData;

            if (seldCell != null)
            {
                // A row that is not a CustomerModel reaches ValidateRelation as null.
                var obj = seldCell as CustomerModel;
                _viewModel.ValidateRelation(obj);
            }
        }

        private void DataGrid_QueryRowHeight(object sender, Syncfusion.SfDataGrid.XForms.QueryRowHeightEventArgs e)
        {
            int index = e.RowIndex;
            // Row 0 keeps the grid's default height; every other row takes its measured height.
            if (index != 0)
            {
                e.Height = dataGrid.GetRowHeight(index);
                // Without Handled, the grid ignores the height set in e.Height.
                e.Handled = true;
            }
        }
    }
}
