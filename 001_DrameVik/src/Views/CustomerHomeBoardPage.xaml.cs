/*
 * Code-behind for a customer board page that takes its view model from BindingContext, reloads
 * sync info and messages whenever the page appears, and sets the grid's margin from screen height,
 * orientation and platform. Segment changes set a status code and reload data; double-taps on
 * either grid pass the tapped customer to the view model, the second grid only after validation.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.ViewModels;
using Realms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Syncfusion.Buttons.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.PopupLayout;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerHomeBoardPage : ContentPage
	{
		/// <summary>
		/// Re-read on each access, so it is null until a CustomerHomeViewModel is the
		/// BindingContext.
		/// </summary>
		CustomerHomeViewModel _viewModel => BindingContext as CustomerHomeViewModel;
		protected override void OnAppearing()
		{

			base.OnAppearing();

			if (_viewModel != null)
			{
				_viewModel.LoadSyncInfo();
				_viewModel.LoadMessages();
			}
		}

		public CustomerHomeBoardPage()
		{
			InitializeComponent();

			double screenHeight = DeviceDisplay.MainDisplayInfo.Height;
			DisplayOrientation o = DeviceDisplay.MainDisplayInfo.Orientation;

			// Height is in pixels; e.g. a portrait screen 1334 tall on iOS gets no top margin,
			// taller or landscape iOS screens get 28, and Android gets 5 either way.
			if (screenHeight < 1600 && o == DisplayOrientation.Portrait)
			{
				if (DeviceInfo.Platform == DevicePlatform.iOS)
				{
					GRidCustOme.Margin = new Thickness(0, 0, 0, 15);
				}
				else
				{
					GRidCustOme.Margin = new Thickness(0, 5, 0, 15);
				}

			}
			else
			{
				if (DeviceInfo.Platform == DevicePlatform.iOS)
				{
					GRidCustOme.Margin = new Thickness(0, 28, 0, 15);
				}
				else
				{
					GRidCustOme.Margin = new Thickness(0, 5, 0, 15);
				}

			}
		}

		private void Handle_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_viewModel != null)
			{

				// Any index other than 0, 1 or 2 keeps the previous status but still reloads.
				switch (segmentedControl.SelectedIndex)
				{
					case 0:
						_viewModel.SelectedStatus = "ACTV";
						break;
					case 1:
						_viewModel.SelectedStatus = "NEW";
						break;
					case 2:
						_viewModel.SelectedStatus = "INAC";
						break;
				}
				_viewModel.LoadData();

			}
		}

		private void Handle_ChipClicked(object sender, EventArgs e)
		{

		}

		private void Handle_SelectionChanged_2(object sender, Syncfusion.Buttons.XForms.SfChip.SelectionChangedEventArgs e)
		{
		}

		private void dataGrid_GridDoubleTapped(object sender, Syncfusion.SfDataGrid.XForms.GridDoubleTappedEventArgs e)
		{
			var rowdat = e.RowData;
			if (rowdat != null)
			{
				CustomerModel c = rowdat as CustomerModel;
				_viewModel.SetCustomerAction(c, false);
			}
		}

		private void DataGrid_QueryRowHeight(object sender, Syncfusion.SfDataGrid.XForms.QueryRowHeightEventArgs e)
		{
			var grid = sender as SfDataGrid;
			// Row 0 keeps its default height; other rows use the height the grid computes.
			if (e.RowIndex != 0)
			{
				e.Height = grid.GetRowHeight(e.RowIndex, null);
				e.Handled = true;
			}
		}

		private void dataGrid2_GridDoubleTapped(object sender, Syncfusion.SfDataGrid.XForms.GridDoubleTappedEventArgs e)
		{
			var rodata = e.RowData;
			if (rodata != null)
			{
				var c = rodata as CustomerModel;
				if (c.validate)
				{
					Device.BeginInvokeOnMainThread(async () =>
					{
						await _viewModel.SetCustomerAction(c,true);
					});
				}
				else
				{
					// An invalid customer with an empty message gets no feedback.
					if (!string.IsNullOrEmpty(c.message))
						UserDialogs.Instance.AlertAsync(c.message);
				}
				
			}
		}

		public void test(object sender, PropertyChangedEventArgs e)
		{

			// Only IsOpen changes clear the TapSave flag.
			if (e.PropertyName == "IsOpen")
			{
				if (_viewModel.TapSave) {
					_viewModel.TapSave = false;
				}
			}
		}
	}
}
