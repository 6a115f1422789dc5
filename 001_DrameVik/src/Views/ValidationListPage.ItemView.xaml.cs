/*
 * Builds in code the layout for one entry in a list of validations: a padded grid with name,
 * address, two dates, a detail line, a note and status icons, followed by a thin separator line.
 * Colors and the name converter are looked up by key through GetResource. The bindings name no
 * source, so they resolve against whatever binding context the returned view gets.
 */
using DrameVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class ValidationListPage : ContentPage
    {
        /// <summary>
        /// Looks in the page's own Resources first and falls back to the application dictionary.
        /// The indexer used for the fallback throws if the key is missing there too.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private View CreateValidationItemView()
        {
            var itemLayout = new StackLayout { Spacing = 0 };

            var grid = new Grid
            {
                Padding = new Thickness(6),
                RowSpacing = 4,
                ColumnSpacing = 3,
                Margin = new Thickness(8, 5, 10, 5)
            };
            // The star weights split the width left after padding and spacing in a 70 to 30 ratio.
            // For example, 300 units becomes 210 for the text column and 90 for the status column.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.70, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });
            // Three fixed 20-unit rows hold the name, address and dates. The two star rows below
            // share the remaining height equally between the detail and the note.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var nameLabel = new Label
            {
                FontSize = 13,
                FontAttributes = FontAttributes.Bold,
                MaxLines = 1,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // The "." path hands the whole item to the converter instead of a single property. The
            // cast throws if the resource under that key is not an IValueConverter.
            nameLabel.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)GetResource("NameToFullNameConverter3")));
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            var addressLabel = new Label
            {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1
            };
            addressLabel.SetBinding(Label.TextProperty, "FullAddress");
            Grid.SetRow(addressLabel, 1);
            Grid.SetColumn(addressLabel, 0);
            // Spanning both columns lets a long address run under the status column, since row 1
            // has nothing else in column 1.
            Grid.SetColumnSpan(addressLabel, 2);
            grid.Children.Add(addressLabel);

            var createdDateLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = (Color)GetResource("KangarooGray"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            createdDateLabel.SetBinding(Label.TextProperty, "CreatedDateDescription");
            Grid.SetRow(createdDateLabel, 2);
            Grid.SetColumn(createdDateLabel, 0);
            grid.Children.Add(createdDateLabel);

            var appliedDateLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = (Color)GetResource("KangarooGray"),
                HorizontalTextAlignment = TextAlignment.End
            };
            // This label shares row 2 with the created date but spans both columns and aligns to
            // the end. The two dates therefore sit at opposite edges of one row and can overlap if
            // both are long.
            appliedDateLabel.SetBinding(Label.TextProperty, "AppliedDateDescription");
            Grid.SetRow(appliedDateLabel, 2);
            Grid.SetColumn(appliedDateLabel, 0);
            Grid.SetColumnSpan(appliedDateLabel, 2);
            grid.Children.Add(appliedDateLabel);

            var detailLabel = new Label
            {
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1
            };
            detailLabel.SetBinding(Label.TextProperty, "DetailDescription");
            Grid.SetRow(detailLabel, 3);
            Grid.SetColumn(detailLabel, 0);
            grid.Children.Add(detailLabel);

            var noteLabel = new Label
            {
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 3
            };
            noteLabel.SetBinding(Label.TextProperty, "Note");
            Grid.SetRow(noteLabel, 4);
            Grid.SetColumn(noteLabel, 0);
            // The note uses the full width and may wrap to three lines inside its star row.
            Grid.SetColumnSpan(noteLabel, 2);
            grid.Children.Add(noteLabel);

            var statusLayout = new StackLayout
            {
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(statusLayout, 1);
            Grid.SetRow(statusLayout, 0);

            var pendingImage = new Image { Source = "PEND.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            // Each icon's visibility follows its own flag. If more than one flag is true, the
            // icons stack inside the status layout.
            pendingImage.SetBinding(VisualElement.IsVisibleProperty, "IsPend");
            statusLayout.Children.Add(pendingImage);

            var acceptedImage = new Image { Source = "ACTP.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            acceptedImage.SetBinding(VisualElement.IsVisibleProperty, "IsAcpt");
            statusLayout.Children.Add(acceptedImage);

            var rejectedImage = new Image { Source = "RJCT.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            rejectedImage.SetBinding(VisualElement.IsVisibleProperty, "IsRjct");
            statusLayout.Children.Add(rejectedImage);

            grid.Children.Add(statusLayout);
            itemLayout.Children.Add(grid);

            // The separator is added outside the grid, so the grid's margin and padding do not
            // apply to it.
            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color)GetResource("KangarooSeparator")
            };
            itemLayout.Children.Add(separator);

            // A new control tree is built on each call, so no two items share controls.
            return itemLayout;
        }
    }
}
