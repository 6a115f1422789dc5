/*
 * Builds the search popup's view in code. It has two bound text editors, a row with a search
 * button and a continue button, and two data grids sharing one cell, all laid out in a five-row
 * grid. Each control finds its data by property name on the returned view's BindingContext. Both
 * grids read the same SearchCollection, and the ShowLocal and ShowOnline flags decide which one is
 * visible. Row heights and double taps are routed to the page's DataGrid_QueryRowHeight,
 * dataGrid_GridDoubleTapped and dataGrid2_GridDoubleTapped handlers.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Microsoft.AppCenter.Analytics;

namespace DrameVik.Views
{
	public partial class CustomerHomeBoardPage : ContentPage
	{
		/// <summary>
		/// Returns a new Grid each time it is called, so every caller gets its own controls and its
		/// own event subscriptions on the page's handlers. The result is typed as object, but it is
		/// always the Grid built at the end.
		/// </summary>
		private object LoadDataTemplate()
		{
			//Client Id
			var clientEditor = new Editor
			{
				BackgroundColor = Color.Transparent,
				HeightRequest = 25,
				VerticalOptions = LayoutOptions.Start
			};
			// The placeholder text comes from the bound CNameDesc1. The wrapping layout below
			// turns its own hint off, so this placeholder is the only prompt the user sees.
			clientEditor.SetBinding(Editor.PlaceholderProperty, "CNameDesc1");
			// Editor.Text binds two-way by default, so whatever the user types is written back to
			// SelectedName1.
			clientEditor.SetBinding(Editor.TextProperty, "SelectedName1");
			// The ResourceDictionary indexer throws if MainWrapperBackgroundColor is missing. The
			// cast to Color throws if the resource holds another type. The same applies to every
			// resource lookup in this method.
			var clientInput = new Syncfusion.XForms.TextInputLayout.SfTextInputLayout {
						ContainerType = Syncfusion.XForms.TextInputLayout.ContainerType.None,
						BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"],
						UnfocusedColor = Color.Transparent,
						VerticalOptions = LayoutOptions.Start,
						IsHintAlwaysFloated = false,
						ShowHint = false,
						EnableHintAnimation = false,
						InputViewPadding = new Thickness(0,0,0,0),
						InputView = clientEditor
					};
			// Goes in row 0, which the outer grid fixes at 70 units high.
			Grid.SetRow(clientInput, 0);

			//Rutas
			var routeEditor = new Editor
			{
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 25
			};
			// Same setup as the first editor, bound instead to CNameDesc3 for its placeholder and
			// SelectedName3 for its text.
			routeEditor.SetBinding(Editor.PlaceholderProperty, "CNameDesc3");
			routeEditor.SetBinding(Editor.TextProperty, "SelectedName3");
			var routeInput = new Syncfusion.XForms.TextInputLayout.SfTextInputLayout {
						ContainerType = Syncfusion.XForms.TextInputLayout.ContainerType.None,
						BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"],
						UnfocusedColor = Color.Transparent,
						VerticalOptions = LayoutOptions.Start,
						IsHintAlwaysFloated = false,
						ShowHint = false,
						EnableHintAnimation = false,
						InputViewPadding = new Thickness(0,0,0,0),
						InputView = routeEditor
					};
			// Goes in row 1, also 70 units high.
			Grid.SetRow(routeInput, 1);

			//Search
			var searchButton = new Syncfusion.XForms.Buttons.SfButton {
						HorizontalOptions = LayoutOptions.Center,
						Text = "Buscar",
						Style = (Style)Application.Current.Resources["Save2Botton"],
						CornerRadius = new Thickness(10)
					};
			// Tapping runs the bound SearchCommand. If that command reports it cannot execute, the
			// button is disabled.
			searchButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, "SearchCommand");
			var nextButton = new Syncfusion.XForms.Buttons.SfButton {
						HorizontalOptions = LayoutOptions.Center,
						Text = "Continuar",
						Style = (Style)Application.Current.Resources["Cancel2Botton"],
						CornerRadius = new Thickness(10)
					};
			nextButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, "NextCommand");
			// Continuar only appears while TapSave is true, so the user cannot move on until the
			// bound object allows it.
			nextButton.SetBinding(VisualElement.IsVisibleProperty, "TapSave");
			var buttons = new StackLayout
					{
						HorizontalOptions = LayoutOptions.Center,
						Orientation = StackOrientation.Horizontal,
						Spacing = 5,
						Children =
						{
							searchButton,
							nextButton
						}
					};
			// Row 2 is 40 units high, enough for a single line of buttons.
			Grid.SetRow(buttons, 2);

			//Data Grid Local
			var dataGrid = new Syncfusion.SfDataGrid.XForms.SfDataGrid{
						 BackgroundColor = Color.Transparent,
						 SelectionMode = Syncfusion.SfDataGrid.XForms.SelectionMode.None,
						 StyleId = "dataGrid",
						 AutoGenerateColumns = false,
						 GridStyle = (Syncfusion.SfDataGrid.XForms.DataGridStyle)Application.Current.Resources["Kangaroo"],
						 HorizontalOptions = LayoutOptions.FillAndExpand,
						 ColumnSizer= Syncfusion.SfDataGrid.XForms.ColumnSizer.Star,
						 Columns = {
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								// With ColumnSizer.Star the grid width is shared among the
								// columns. The status column overrides this with Auto, so it takes
								// only the width its content needs. Cell text here is fixed at 12,
								// while header text comes from the textSize resource.
								HeaderText = "Nombre",
								MappingName = "NameDescription2",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = Double.Parse("12"),
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Especialidad",
								MappingName = "Type1",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = Double.Parse("12"),
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Dirección",
								MappingName = "LineAddressFull",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = Double.Parse("12"),
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Estatus",
								MappingName = "StatusDescription",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = Double.Parse("12"),
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
								ColumnSizer = Syncfusion.SfDataGrid.XForms.ColumnSizer.Auto
							}
						 }
					 };
			// ShowLocal decides whether this grid is visible in the shared cell.
			dataGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowLocal");
			// Bound to the same SearchCollection as the online grid, so the two grids show the
			// same records with different columns.
			dataGrid.SetBinding(Syncfusion.SfDataGrid.XForms.SfDataGrid.ItemsSourceProperty, "SearchCollection");
			// Both grids send row height queries to the same handler.
			dataGrid.QueryRowHeight += DataGrid_QueryRowHeight;
			// Each grid has its own double-tap handler, so each view can react to a chosen row in
			// its own way.
			dataGrid.GridDoubleTapped += dataGrid_GridDoubleTapped;

			//Data Grid Online
			var dataGrid2 = new Syncfusion.SfDataGrid.XForms.SfDataGrid{
						 BackgroundColor = Color.Transparent,
						 SelectionMode = Syncfusion.SfDataGrid.XForms.SelectionMode.None,
						 StyleId = "dataGrid2",
						 AutoGenerateColumns = false,
						 GridStyle = (Syncfusion.SfDataGrid.XForms.DataGridStyle)Application.Current.Resources["Kangaroo"],
						 HorizontalOptions = LayoutOptions.FillAndExpand,
						 ColumnSizer= Syncfusion.SfDataGrid.XForms.ColumnSizer.Star,
						 Columns = {
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								// Unlike the local grid, this grid sizes cell text from the
								// textSize resource. Like the local grid's status column, this
								// StatusDescription column is Auto sized.
								HeaderText = "Ruta",
								MappingName = "StatusDescription",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = (double)Application.Current.Resources["textSize"],
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
								ColumnSizer = Syncfusion.SfDataGrid.XForms.ColumnSizer.Auto
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Nombre",
								MappingName = "NameDescription2",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = (double)Application.Current.Resources["textSize"],
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Especialidad",
								MappingName = "Type1",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = (double)Application.Current.Resources["textSize"],
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							},
							new Syncfusion.SfDataGrid.XForms.GridTextColumn{
								HeaderText = "Dirección",
								MappingName = "LineAddressFull",
								HeaderCellTextSize = (double)Application.Current.Resources["textSize"],
								CellTextSize = (double)Application.Current.Resources["textSize"],
								AllowEditing = false,
								HeaderFont =(string)Application.Current.Resources["font"],
								RecordFont =(string)Application.Current.Resources["font"],
							}
						 }
					 };
			// ShowOnline decides whether this grid is visible in the shared cell.
			dataGrid2.SetBinding(VisualElement.IsVisibleProperty, "ShowOnline");
			dataGrid2.SetBinding(Syncfusion.SfDataGrid.XForms.SfDataGrid.ItemsSourceProperty, "SearchCollection");
			dataGrid2.QueryRowHeight += DataGrid_QueryRowHeight;
			dataGrid2.GridDoubleTapped += dataGrid2_GridDoubleTapped;

			// No row or column is set on either grid, so both land in cell 0,0 and overlap. The
			// view model must keep ShowLocal and ShowOnline from both being true, or the grids
			// draw on top of each other.
			var gridsContainer = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					dataGrid,
					dataGrid2
				}
			};
			// Row 3 has a fixed height of 270, so the results area does not grow with the number
			// of records.
			Grid.SetRow(gridsContainer, 3);

			// The row heights are 70 + 70 + 40 + 270 + 10 = 460 units, before padding and margin.
			// The last 10-unit row holds no child and only adds space at the bottom.
			return new Grid
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(15, 20, 15, 0),
				Margin = new Thickness(10),
				RowDefinitions =
					{
						new RowDefinition { Height = new GridLength(70) },
						new RowDefinition { Height = new GridLength(70) },
						new RowDefinition { Height = new GridLength(40) },
						new RowDefinition { Height = new GridLength(270) },
						new RowDefinition { Height = new GridLength(10) }
					},
				Children =
					{
						clientInput,
						routeInput,
						buttons,
						gridsContainer
					}
			};
		}
	}
}
