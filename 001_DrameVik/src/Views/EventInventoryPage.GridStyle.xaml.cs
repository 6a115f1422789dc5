/*
 * Binds the page title, the grid's rows and its editing switch to view-model properties by name,
 * so they resolve against whatever binding context the page is given. It also adds a Save toolbar
 * button bound to that context, and defines a grid style with fixed header and load-more colours.
 */
using DrameVik.ViewModels;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;
using Xamarin.Essentials;
using DrameVik.Models;
using Clipboard = Xamarin.Essentials.Clipboard;
using Rg.Plugins.Popup.Services;


namespace DrameVik.Views
{
	public partial class EventInventoryPage : ContentPage
	{

		private void ApplyBindings()
		{
			this.SetBinding(TitleProperty, nameof(EventInventoryViewModel.Title));
			dataGrid.SetBinding(SfDataGrid.ItemsSourceProperty, nameof(EventInventoryViewModel.EventInventoryCollection));
			dataGrid.SetBinding(SfDataGrid.AllowEditingProperty, nameof(EventInventoryViewModel.EnableEdit));

			var saveItem = new ToolbarItem { Text = "Save" };
			// Sharing EnableEdit with grid editing means Save is enabled only while edits are
			// allowed.
			saveItem.SetBinding(MenuItem.IsEnabledProperty, nameof(EventInventoryViewModel.EnableEdit));
			saveItem.SetBinding(MenuItem.CommandProperty, nameof(EventInventoryViewModel.SaveCommand));
			ToolbarItems.Add(saveItem);
		}
	}

	public class CustomStyle : DataGridStyle
	{
		public CustomStyle()
		{
		}

		/// <summary>
		/// Light gray header background.
		/// </summary>
		public override Color GetHeaderBackgroundColor()
		{
			return Color.LightGray;
		}

		public override Color GetLoadMoreViewBackgroundColor()
		{
			return Color.DarkGreen;
		}
	}
}
