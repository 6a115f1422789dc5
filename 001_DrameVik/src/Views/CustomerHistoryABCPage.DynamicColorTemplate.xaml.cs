/*
 * Builds the customer history page, whose XAML the constructor loads, and supplies a code-built
 * DataTemplate for its history rows. Each time the template is realized it creates a new
 * StackLayout holding a five-row grid bound by property name to the row's item, followed by a
 * one-unit separator. Text and separator colors come from dynamic resources, so a
 * resource-dictionary change recolors existing rows without rebuilding them.
 */
using DrameVik.Services;
using DrameVik.Utils;
using DrameVik.Utils.Extensions;
using DrameVik.ViewModels.Customer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerHistoryABCPage : ContentPage
    {
        #region Constructor

        public CustomerHistoryABCPage()
        {
            // Loads the page's XAML part; named elements declared there are not set until this
            // returns.
            InitializeComponent();
        }

        #endregion

        #region Templates

        private static DataTemplate CreateHistoryItemTemplate()
        {
            // The factory runs once per realized cell, so every row gets its own controls;
            // bindings resolve against that cell's BindingContext.
            return new DataTemplate(() =>
            {
                // Zero spacing keeps the separator flush against the grid.
                var root = new StackLayout { Spacing = 0 };

                var grid = new Grid
                {
                    Padding = new Thickness(6),
                    RowSpacing = 4,
                    ColumnSpacing = 3,
                    Margin = new Thickness(8, 5, 10, 5)
                };
                // Star weights are proportional, so .70 and .3 give about a 70/30 split of the
                // width, the same as 7* and 3*.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.70, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
                // The first three rows are fixed at 20 units; the last two star rows share
                // whatever height remains equally.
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
                // Kept to column 0 so the name never runs under the status icons in column 1 of
                // the same row.
                grid.Children.Add(nameLabel, 0, 0);

                var addressLabel = new Label
                {
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Start,
                    MaxLines = 1
                };
                addressLabel.SetBinding(Label.TextProperty, "FullAddress");
                grid.Children.Add(addressLabel, 0, 1);
                Grid.SetColumnSpan(addressLabel, 2);

                var createdDateLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                createdDateLabel.SetBinding(Label.TextProperty, "CreatedDateDescription");
                // The key is looked up in the resources at runtime; if it is absent the label
                // keeps its default color.
                createdDateLabel.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                grid.Children.Add(createdDateLabel, 0, 2);

                var appliedDateLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.End
                };
                appliedDateLabel.SetBinding(Label.TextProperty, "AppliedDateDescription");
                appliedDateLabel.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                // Shares row 2 and column 0 with the created-date label; spanning both columns
                // with end alignment pushes this text to the row's right edge while the other
                // stays left.
                grid.Children.Add(appliedDateLabel, 0, 2);
                Grid.SetColumnSpan(appliedDateLabel, 2);

                var detailLabel = new Label
                {
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Start,
                    MaxLines = 1
                };
                detailLabel.SetBinding(Label.TextProperty, "DetailDescription");
                grid.Children.Add(detailLabel, 0, 3);

                var noteLabel = new Label
                {
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Start,
                    MaxLines = 3
                };
                noteLabel.SetBinding(Label.TextProperty, "Note");
                grid.Children.Add(noteLabel, 0, 4);
                // Spans both columns like the address, and up to three lines of it fit the star
                // row's height.
                Grid.SetColumnSpan(noteLabel, 2);

                // Vertical stack of status icons; each icon shows only while its bound flag is
                // true, so several true flags stack and none leaves it empty.
                var statusLayout = new StackLayout
                {
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.End
                };

                var pendingImage = new Image
                {
                    Source = "PEND.png",
                    HeightRequest = 30,
                    Aspect = Aspect.AspectFit
                };
                pendingImage.SetBinding(VisualElement.IsVisibleProperty, "IsPend");
                statusLayout.Children.Add(pendingImage);

                var acceptedImage = new Image
                {
                    Source = "ACTP.png",
                    HeightRequest = 30,
                    Aspect = Aspect.AspectFit
                };
                acceptedImage.SetBinding(VisualElement.IsVisibleProperty, "IsAcpt");
                statusLayout.Children.Add(acceptedImage);

                var rejectedImage = new Image
                {
                    Source = "RJCT.png",
                    HeightRequest = 30,
                    Aspect = Aspect.AspectFit
                };
                rejectedImage.SetBinding(VisualElement.IsVisibleProperty, "IsRjct");
                statusLayout.Children.Add(rejectedImage);

                // Placed in column 1 of the first row, beside the name.
                grid.Children.Add(statusLayout, 1, 0);

                root.Children.Add(grid);

                // One-unit line whose color also follows the resource key, drawn below each item.
                var separator = new BoxView { HeightRequest = 1 };
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "KangarooSeparator");
                root.Children.Add(separator);

                return root;
            });
        }

        #endregion

    }
}
