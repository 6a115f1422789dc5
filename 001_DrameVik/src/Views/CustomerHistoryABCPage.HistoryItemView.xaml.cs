/*
 * Builds in code the visual for one entry of the customer history list and resolves the colour
 * resources it uses. The entry is a vertical stack holding a grid and a one-unit separator line.
 * The grid's labels bind by property name to the item's binding context (FullName, FullAddress,
 * CreatedDateDescription, AppliedDateDescription, DetailDescription, Note). Three status icons
 * show or hide through the IsPend, IsAcpt and IsRjct bindings. FindColor looks up each colour key
 * on the page first and then on the application.
 */
using FFImageLoading.Forms;
using DrameVik.Models;
using Rg.Plugins.Popup.Extensions;
using System.Runtime.CompilerServices;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.MultiSelectComboBox;
using Syncfusion.XForms.Picker;
using Syncfusion.XForms.TabView;
using VisitaVirtual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlFilePath("Views/CustomerHistoryABCPage.xaml")]
    public partial class CustomerHistoryABCPage : ContentPage
    {
        /// <summary>
        /// Returns a new view tree on each call, so every row of a list gets its own labels and
        /// images; the bindings take effect once a binding context is set on the returned view.
        /// </summary>
        private View CreateHistoryItemView()
        {
            // Zero spacing keeps the separator directly under the grid.
            var itemLayout = new StackLayout
            {
                Spacing = 0
            };

            var grid = new Grid
            {
                Padding = new Thickness(6),
                RowSpacing = 4,
                ColumnSpacing = 3,
                Margin = new Thickness(8, 5, 10, 5)
            };
            // Star weights 0.70 and 0.3 split the width 7:3; on a 300-wide grid, 6 padding per
            // side and 3 column spacing leave 285, giving about 199.5 and 85.5.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.70, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });
            // Three fixed 20-unit rows hold the name, the address and the two dates; the two star
            // rows that follow hold the detail and the note.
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
            nameLabel.SetBinding(Label.TextProperty, "FullName");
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
            // Spanning both columns lets the address use the full width, under the status icons in
            // column 1.
            Grid.SetColumnSpan(addressLabel, 2);
            grid.Children.Add(addressLabel);

            var createdLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = FindColor("KangarooGray"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            createdLabel.SetBinding(Label.TextProperty, "CreatedDateDescription");
            Grid.SetRow(createdLabel, 2);
            Grid.SetColumn(createdLabel, 0);
            grid.Children.Add(createdLabel);

            var appliedLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = FindColor("KangarooGray"),
                HorizontalTextAlignment = TextAlignment.End
            };
            // Shares row 2 with the created date: spanning both columns and aligning its text to
            // the end puts this date on the right while the other stays on the left.
            appliedLabel.SetBinding(Label.TextProperty, "AppliedDateDescription");
            Grid.SetRow(appliedLabel, 2);
            Grid.SetColumn(appliedLabel, 0);
            Grid.SetColumnSpan(appliedLabel, 2);
            grid.Children.Add(appliedLabel);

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

            // Up to three lines for the note, where the other text labels are capped at one.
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
            grid.Children.Add(noteLabel);

            // Sits in row 0, column 1, next to the name; its 20-unit height request applies to the
            // stack while each icon asks for 30.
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
            // Each icon is shown only while its bound flag is true; invisible children take no
            // space in the stack.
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

            grid.Children.Add(statusLayout);
            itemLayout.Children.Add(grid);

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = FindColor("KangarooSeparator")
            };
            itemLayout.Children.Add(separator);

            return itemLayout;
        }

        /// <summary>
        /// Tries the page's own Resources first, so a page-level key overrides an application-level
        /// one with the same key.
        /// </summary>
        private Color FindColor(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // The cast throws InvalidCastException if the resource under this key is not a
                // Color.
                return (Color)value;
            }
            // Falls back to the application dictionary, whose indexer throws when the key is found
            // in neither place.
            return (Color)Application.Current.Resources[key];
        }
    }
}
