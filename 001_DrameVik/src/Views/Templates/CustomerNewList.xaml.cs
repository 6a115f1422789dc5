/*
 * Rebuilds, on each binding-context change, a grid of outlined text inputs inside stck1 for the
 * customer general-data name fields found in the view model's CRM configuration. Each input's text
 * is bound to one of two search properties on the view model.
 */
using DrameVik.ViewModels;
using Syncfusion.XForms.TextInputLayout;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerNewList : ContentView
	{
		/// <summary>
		/// Null when the binding context is not a CustomerNewViewModel, in which case LoadControl
		/// leaves the container empty.
		/// </summary>
		private CustomerNewViewModel _viewModel => BindingContext as CustomerNewViewModel;
		public CustomerNewList()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			LoadControl();
		}

		private void LoadControl()
		{
			// Clearing first stops repeated context changes from stacking duplicate grids.
			stck1.Children.Clear();
			if (_viewModel != null && _viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
			{
				// Keeps only field-type entries of this section whose field is Name1 or Name3,
				// ordered by Sort.
				var data = _viewModel.CrmConfig
						.Where(s => s.CrmType == Constants.CRM_FIELD &&
						s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES &&
						(s.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1
						|| s.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3)).OrderBy(o => o.Sort).ToList();

				var grid = new Grid
				{
					RowSpacing = 2
				};
				grid.Margin = new Thickness(0, 0, 0, 10);

				var row = 0;
				foreach (var item in data)
				{
					var entry = new KEntry();

					SfTextInputLayout layout = new SfTextInputLayout();
					layout.InputView = entry;
					layout.Hint = item.Label;
					layout.ContainerType = ContainerType.Outlined;
					layout.ErrorLabelStyle = new LabelStyle { FontSize = 12 };
					layout.ErrorText = "Debe ingresar " + item.Label;
					layout.CharMaxLength = 99;
					entry.SetDynamicResource(VisualElement.StyleProperty, "entryCustomerField");

					if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1)
					{
						// The path resolves against the binding context the entry inherits from
						// this view, so typing updates SearchText1 directly.
						entry.SetBinding(Entry.TextProperty, nameof(_viewModel.SearchText1));
					}
					else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3)
					{
						entry.SetBinding(Entry.TextProperty, nameof(_viewModel.SearchText2));
					}

					// Column 0, with the row index rising by one per item, so the lowest Sort
					// value appears on top.
					grid.Children.Add(layout, 0, row);


					row++;
				}
				stck1.Children.Add(grid);
			}

		}
	}
}
