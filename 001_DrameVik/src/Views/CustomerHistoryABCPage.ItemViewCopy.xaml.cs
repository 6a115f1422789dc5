/*
 * Builds in code the visual template for one customer history entry: a grid of bound labels for
 * name, address, dates, detail and note, a column of status icons whose visibility follows three
 * boolean properties, and a thin separator below. All bindings use property-name strings, so the
 * view takes its values from whatever BindingContext it is given. Colors come through
 * FindColorResource, which checks the page's own resources before the application's.
 */
using DrameVik.Models;
using DrameVik.Data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading;
using FFImageLoading.Transformations;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerHistoryABCPage : ContentPage
	{
		public CustomerHistoryABCPage()
		{
			// Loads the XAML half of the page, including any page-level Resources that
			// FindColorResource searches first.
			InitializeComponent();
		}

		private View CreateHistoryItemView()
		{
			// Spacing 0 keeps the separator directly under the grid with no gap.
			var itemLayout = new StackLayout
			{
				Spacing = 0
			};

			var itemGrid = new Grid
			{
				Padding = new Thickness(6),
				RowSpacing = 4,
				ColumnSpacing = 3,
				Margin = new Thickness(8, 5, 10, 5)
			};
			// The star weights .70 and .3 split the width 7:3; for example, 300 units of free
			// width gives 210 to the text column and 90 to the status column.
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.70, GridUnitType.Star) });
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
			// Three fixed 20-unit rows hold name, address and dates, and the last two star rows
			// share any remaining height for detail and note.
			itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var nameLabel = new Label
			{
				FontSize = 13,
				FontAttributes = FontAttributes.Bold,
				MaxLines = 1,
				HorizontalTextAlignment = TextAlignment.Start
			};
			nameLabel.SetBinding(Label.TextProperty, "FullName");
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			itemGrid.Children.Add(nameLabel);

			var addressLabel = new Label
			{
				FontSize = 12,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1
			};
			addressLabel.SetBinding(Label.TextProperty, "FullAddress");
			Grid.SetRow(addressLabel, 1);
			Grid.SetColumn(addressLabel, 0);
			// The address spans both columns, so it can run under the status area, and MaxLines 1
			// keeps it to a single line.
			Grid.SetColumnSpan(addressLabel, 2);
			itemGrid.Children.Add(addressLabel);

			var createdDateLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				TextColor = FindColorResource("KangarooGray"),
				HorizontalTextAlignment = TextAlignment.Start
			};
			createdDateLabel.SetBinding(Label.TextProperty, "CreatedDateDescription");
			Grid.SetRow(createdDateLabel, 2);
			Grid.SetColumn(createdDateLabel, 0);
			itemGrid.Children.Add(createdDateLabel);

			var appliedDateLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				TextColor = FindColorResource("KangarooGray"),
				HorizontalTextAlignment = TextAlignment.End
			};
			appliedDateLabel.SetBinding(Label.TextProperty, "AppliedDateDescription");
			// Both date labels share row 2: created is start-aligned in column 0 while applied
			// spans both columns and is end-aligned, so the two sit at opposite ends of one line.
			Grid.SetRow(appliedDateLabel, 2);
			Grid.SetColumn(appliedDateLabel, 0);
			Grid.SetColumnSpan(appliedDateLabel, 2);
			itemGrid.Children.Add(appliedDateLabel);

			var detailLabel = new Label
			{
				FontSize = 11,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1
			};
			detailLabel.SetBinding(Label.TextProperty, "DetailDescription");
			Grid.SetRow(detailLabel, 3);
			Grid.SetColumn(detailLabel, 0);
			itemGrid.Children.Add(detailLabel);

			var noteLabel = new Label
			{
				FontSize = 11,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 3
			};
			noteLabel.SetBinding(Label.TextProperty, "Note");
			Grid.SetRow(noteLabel, 4);
			Grid.SetColumn(noteLabel, 0);
			Grid.SetColumnSpan(noteLabel, 2);
			itemGrid.Children.Add(noteLabel);

			// The status images stack vertically, and the bound IsVisible flags decide which of
			// them show.
			var statusLayout = new StackLayout
			{
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.End
			};
			Grid.SetColumn(statusLayout, 1);
			Grid.SetRow(statusLayout, 0);

			var pendingImage = new Image
			{
				Source = ImageSource.FromFile("PEND.png"),
				HeightRequest = 30,
				Aspect = Aspect.AspectFit
			};
			pendingImage.SetBinding(VisualElement.IsVisibleProperty, "IsPend");
			statusLayout.Children.Add(pendingImage);

			var acceptedImage = new Image
			{
				Source = ImageSource.FromFile("ACTP.png"),
				HeightRequest = 30,
				Aspect = Aspect.AspectFit
			};
			acceptedImage.SetBinding(VisualElement.IsVisibleProperty, "IsAcpt");
			statusLayout.Children.Add(acceptedImage);

			var rejectedImage = new Image
			{
				Source = ImageSource.FromFile("RJCT.png"),
				HeightRequest = 30,
				Aspect = Aspect.AspectFit
			};
			rejectedImage.SetBinding(VisualElement.IsVisibleProperty, "IsRjct");
			statusLayout.Children.Add(rejectedImage);

			itemGrid.Children.Add(statusLayout);
			itemLayout.Children.Add(itemGrid);

			// A 1-unit BoxView acts as the divider between consecutive entries.
			var separator = new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = FindColorResource("KangarooSeparator")
			};
			itemLayout.Children.Add(separator);

			return itemLayout;
		}

		private Color FindColorResource(string key)
		{
			// The page dictionary is checked first so a page-level color takes precedence; the
			// cast throws if the entry is not a Color.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (Color)value;
			// As a fallback, the application dictionary's indexer throws when the key is missing
			// there as well.
			return (Color)Application.Current.Resources[key];
		}
	}
}
