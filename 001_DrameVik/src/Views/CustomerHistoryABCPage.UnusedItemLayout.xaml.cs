/*
 * Builds, in code, the view for one history entry in a list. Each label and status image is bound
 * by property name to the item's binding context, so one view serves any item. A grid holds the
 * text in two columns, with up to three status icons at the top right, and a one-pixel separator
 * follows the grid in an outer stack.
 */
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class CustomerHistoryABCPage : ContentPage
    {
        private View LoadDataTemplate()
        {
            // Zero spacing puts the separator line directly under the grid with no gap.
            StackLayout dataTemplateStackLayout = new StackLayout { Spacing = 0 };

            // The star columns split the width left after the 6-unit padding on each side and the
            // 3-unit column spacing in a 70:30 ratio; for example, 300 units of content width
            // leave 285, giving 199.5 and 85.5. The first three rows are a fixed 20 units each,
            // and the two star rows share any remaining height equally.
            Grid infoGrid = new Grid
            {
                Padding = new Thickness(6),
                RowSpacing = 4,
                ColumnSpacing = 3,
                Margin = new Thickness(8,5,10,5),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(.70, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(.30, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(20) },
                    new RowDefinition { Height = new GridLength(20) },
                    new RowDefinition { Height = new GridLength(20) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            var lblFullName = new Label { FontSize = 13, FontAttributes = FontAttributes.Bold, MaxLines = 1, HorizontalTextAlignment = TextAlignment.Start };
            lblFullName.SetBinding(Label.TextProperty, "FullName");
            // The name stays in the left column, so it never runs under the status icons in the
            // right column.
            Grid.SetRow(lblFullName, 0); Grid.SetColumn(lblFullName, 0);
            infoGrid.Children.Add(lblFullName);

            var lblFullAddress = new Label { FontSize = 12, HorizontalTextAlignment = TextAlignment.Start, MaxLines = 1 };
            lblFullAddress.SetBinding(Label.TextProperty, "FullAddress");
            Grid.SetRow(lblFullAddress, 1); Grid.SetColumn(lblFullAddress, 0); Grid.SetColumnSpan(lblFullAddress,2);
            infoGrid.Children.Add(lblFullAddress);

            var lblCreatedDateDescription = new Label { FontSize = 12, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start };
            lblCreatedDateDescription.SetBinding(Label.TextProperty, "CreatedDateDescription");
            // The resource dictionary indexer throws if the key is missing, and the cast fails if
            // the stored value is not a Color.
            lblCreatedDateDescription.TextColor = (Color) Application.Current.Resources["KangarooGray"];
            Grid.SetRow(lblCreatedDateDescription, 2); Grid.SetColumn(lblCreatedDateDescription, 0);
            infoGrid.Children.Add(lblCreatedDateDescription);

            var lblAppliedDateDescription = new Label { FontSize = 12, VerticalTextAlignment = TextAlignment.Center };
            lblAppliedDateDescription.SetBinding(Label.TextProperty, "AppliedDateDescription");
            lblAppliedDateDescription.TextColor = (Color)Application.Current.Resources["KangarooGray"];
            // This label shares row 2 with the created date but spans both columns and is
            // right-aligned. The applied date therefore shows at the right edge while the created
            // date stays at the left.
            Grid.SetRow(lblAppliedDateDescription, 2); Grid.SetColumn(lblAppliedDateDescription, 0); Grid.SetColumnSpan(lblAppliedDateDescription,2);
            lblAppliedDateDescription.HorizontalTextAlignment = TextAlignment.End;
            infoGrid.Children.Add(lblAppliedDateDescription);

            var lblDetailDescription = new Label { FontSize = 11, HorizontalTextAlignment = TextAlignment.Start, MaxLines = 1 };
            lblDetailDescription.SetBinding(Label.TextProperty, "DetailDescription");
            Grid.SetRow(lblDetailDescription, 3); Grid.SetColumn(lblDetailDescription, 0);
            infoGrid.Children.Add(lblDetailDescription);

            // The note spans both columns and may wrap to three lines, so its star row is the one
            // most likely to need more height.
            var lblNote = new Label { FontSize = 11, HorizontalTextAlignment = TextAlignment.Start, MaxLines = 3 };
            lblNote.SetBinding(Label.TextProperty, "Note");
            Grid.SetRow(lblNote, 4); Grid.SetColumn(lblNote, 0); Grid.SetColumnSpan(lblNote,2);
            infoGrid.Children.Add(lblNote);

            var imgPend = new Image { Source = "PEND.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            // Each icon's visibility follows its own boolean property. Any combination of the
            // three may show, stacked top to bottom.
            imgPend.SetBinding(VisualElement.IsVisibleProperty, "IsPend");

            var imgAcpt = new Image { Source = "ACTP.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            imgAcpt.SetBinding(VisualElement.IsVisibleProperty, "IsAcpt");

            var imgRjct = new Image { Source = "RJCT.png", HeightRequest = 30, Aspect = Aspect.AspectFit };
            imgRjct.SetBinding(VisualElement.IsVisibleProperty, "IsRjct");

            var pendImage = new StackLayout
            {
                HeightRequest = 20,
                Children =
                {
                    imgPend,
                    imgAcpt,
                    imgRjct
                },
            };
            // These property setters have the same effect as Grid.SetColumn and Grid.SetRow,
            // placing the icon stack in the top-right cell, pushed to the right edge.
            pendImage.SetValue(Grid.ColumnProperty, 1);
            pendImage.SetValue(Grid.RowProperty, 0);
            pendImage.HorizontalOptions = LayoutOptions.End;

            infoGrid.Children.Add(pendImage);
            dataTemplateStackLayout.Children.Add(infoGrid);

            var splitLineBoxView = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color) Application.Current.Resources["KangarooSeparator"]
            };
            // The separator is added after the grid, so it draws below it.
            dataTemplateStackLayout.Children.Add(splitLineBoxView);

            return dataTemplateStackLayout;
        }
    }
}
