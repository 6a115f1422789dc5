/*
 * Builds one to-do row in code and returns it for a DataTemplate to use. The row is a StackLayout
 * holding a three-column, five-row Grid followed by a one-unit separator. The labels bind to
 * properties of each row's binding context. Colours come from dynamic resources, so they follow
 * changes to the resource dictionary. Three status badges built by CreateStatusBadge share a
 * single grid cell, and each is shown only while its own boolean property is true.
 */
namespace DrameVik.Views {
    using FFImageLoading.Forms;
    using Syncfusion.XForms.Border;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class ToDoListPage : ContentPage {

        private sealed partial class ToDoItemTemplate {
            /// <summary>
            /// Returns object instead of View so the method fits a DataTemplate factory. Each call
            /// creates a new tree, so rows never share controls.
            /// </summary>
            internal object LoadDataTemplate() {
                var root = new StackLayout();
                // A fresh NameScope for each row lets "EditImage" be registered once in every row
                // without name collisions.
                var nameScope = new NameScope();
                NameScope.SetNameScope(root, nameScope);
                root.Spacing = 0;
                root.Margin = new Thickness(0, 0, 10, 0);

                var grid = new Grid();
                grid.Padding = new Thickness(2);
                grid.RowSpacing = 0;
                grid.ColumnSpacing = 3;
                // The star values .10/.60/.25 sum to .95 and are proportional. For example, 190
                // units left after padding and spacing would split into 20, 120 and 50.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.60, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.25, GridUnitType.Star) });
                // All five rows take equal star shares. That keeps the five text lines in column 1
                // the same height.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                var editImage = new CachedImage();
                ((INameScope)nameScope).RegisterName("EditImage", editImage);
                // The StyleId is set only when none has been assigned yet, so an existing value is
                // kept.
                if (editImage.StyleId == null)
                    editImage.StyleId = "EditImage";
                editImage.WidthRequest = 35;
                editImage.HeightRequest = 38;
                editImage.Margin = new Thickness(0, 0, 0, 0);
                Grid.SetColumn(editImage, 0);
                Grid.SetRow(editImage, 0);
                // Spanning rows 0–1 with a centre alignment places the icon level with the date
                // and customer lines, not only the first row.
                Grid.SetRowSpan(editImage, 2);
                editImage.HorizontalOptions = LayoutOptions.Start;
                editImage.VerticalOptions = LayoutOptions.Center;
                editImage.Source = ImageSource.FromFile("Tareas.png");
                editImage.Aspect = Aspect.AspectFill;
                grid.Children.Add(editImage);

                var dateLabel = new Label();
                // The plain string path binds to the row's binding context, which is the item that
                // the list supplies.
                dateLabel.SetBinding(Label.TextProperty, "StartToEndDateDescription");
                dateLabel.SetDynamicResource(Label.TextColorProperty, "KangarooBaseColor1");
                dateLabel.FontSize = 13;
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 1);
                dateLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(dateLabel);

                var customerLabel = new Label();
                customerLabel.SetBinding(Label.TextProperty, "CustomerName");
                customerLabel.FontSize = 12;
                Grid.SetRow(customerLabel, 1);
                Grid.SetColumn(customerLabel, 1);
                customerLabel.FontAttributes = FontAttributes.Bold;
                customerLabel.HorizontalTextAlignment = TextAlignment.Start;
                // Tail truncation keeps a long name on one line, so it can't push down the rows
                // beneath it.
                customerLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(customerLabel);

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, "ToDoDescription");
                descriptionLabel.FontSize = 12;
                Grid.SetRow(descriptionLabel, 2);
                Grid.SetColumn(descriptionLabel, 1);
                descriptionLabel.HorizontalTextAlignment = TextAlignment.Start;
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(descriptionLabel);

                var typeLabel = new Label();
                typeLabel.SetBinding(Label.TextProperty, "TypeDescription");
                typeLabel.FontSize = 12;
                Grid.SetRow(typeLabel, 3);
                Grid.SetColumn(typeLabel, 1);
                typeLabel.HorizontalTextAlignment = TextAlignment.Start;
                typeLabel.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                grid.Children.Add(typeLabel);

                var subTypeLabel = new Label();
                subTypeLabel.SetBinding(Label.TextProperty, "SubTypeDescription");
                subTypeLabel.FontSize = 12;
                Grid.SetRow(subTypeLabel, 4);
                Grid.SetColumn(subTypeLabel, 1);
                subTypeLabel.HorizontalTextAlignment = TextAlignment.Start;
                subTypeLabel.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                grid.Children.Add(subTypeLabel);

                var completeDateLabel = new Label();
                completeDateLabel.SetBinding(Label.TextProperty, "CompleteDateDescription");
                completeDateLabel.FontSize = 11;
                // Row 3, column 2 puts the completion date just below the badge cell at row 2 of
                // the same column.
                Grid.SetRow(completeDateLabel, 3);
                Grid.SetColumn(completeDateLabel, 2);
                completeDateLabel.HorizontalTextAlignment = TextAlignment.End;
                completeDateLabel.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                grid.Children.Add(completeDateLabel);

                // Later children are drawn over earlier ones. If more than one flag is true, the
                // IsNoCompleted badge covers the other two.
                grid.Children.Add(CreateStatusBadge("KangarooColor2", "IsPend"));
                grid.Children.Add(CreateStatusBadge("KangarooColor0", "IsDone"));
                grid.Children.Add(CreateStatusBadge("KangarooColor3", "IsNoCompleted"));

                root.Children.Add(grid);

                // With HeightRequest 1 and a themed background, the BoxView draws a thin divider
                // under each row.
                var separator = new BoxView();
                separator.HeightRequest = 1;
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "KangarooSeparator");
                root.Children.Add(separator);
                return root;
            }

            /// <summary>
            /// Builds a rounded pill whose fill and border use the same resource key. Only the
            /// colour and the visibility path differ between the three badges.
            /// </summary>
            private static SfBorder CreateStatusBadge(string colorKey, string visibilityPath) {
                var badge = new SfBorder();
                // Every badge goes in column 2, row 2, so the End options align each one to the
                // bottom-right of that cell.
                Grid.SetColumn(badge, 2);
                Grid.SetRow(badge, 2);
                badge.HorizontalOptions = LayoutOptions.End;
                badge.CornerRadius = new Thickness(10);
                badge.SetDynamicResource(SfBorder.BackgroundColorProperty, colorKey);
                badge.WidthRequest = 65;
                badge.SetDynamicResource(SfBorder.BorderColorProperty, colorKey);
                badge.VerticalOptions = LayoutOptions.End;
                // FallbackValue false hides the badge when the path can't be resolved, for example
                // when the context lacks the property.
                badge.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath) { FallbackValue = false });
                badge.HeightRequest = 20;

                var statusLabel = new Label();
                // All three badges display the same StatusDescription text. Which one shows
                // decides only the colour.
                statusLabel.SetBinding(Label.TextProperty, "StatusDescription");
                statusLabel.FontSize = 12;
                statusLabel.HorizontalOptions = LayoutOptions.Center;
                // A fixed white text colour stands out against each of the three badge background
                // colours.
                statusLabel.TextColor = Color.White;
                statusLabel.HorizontalTextAlignment = TextAlignment.Center;
                badge.Content = statusLabel;
                return badge;
            }
        }
    }
}
