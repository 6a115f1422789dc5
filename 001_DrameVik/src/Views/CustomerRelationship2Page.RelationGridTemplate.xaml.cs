/*
 * Builds in code the view for one customer relationship entry: a padded grid of six labels, each
 * bound to a property of the item, with a thin separator line below, both stacked in a vertical
 * container. The page constructor only loads its XAML. Each call to LoadDataTemplate returns a new
 * view, and CreateLabel gives every label the same row placement, style resource and text binding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRelationship2Page : ContentPage
    {
        public CustomerRelationship2Page()
        {
            InitializeComponent();
        }

        private sealed partial class CustomerItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var container = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(0, 0, 10, 0)
                };

                var grid = new Grid
                {
                    Padding = new Thickness(10),
                    RowSpacing = 4,
                    Margin = new Thickness(0, 5, 0, 5)
                };
                // Rows 0 to 4 are fixed at 20 units for single-line fields. The star row 5 takes
                // whatever height is left, so the comments label can grow.
                for (int row = 0; row < 5; row++)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                }
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                grid.Children.Add(CreateLabel(0, "CustomerTypeDescription"));

                var nameLabel = CreateLabel(1, "CustomerName");
                nameLabel.FontAttributes = FontAttributes.Bold;
                grid.Children.Add(nameLabel);

                var addressLabel = CreateLabel(2, "CustomerAddressLine");
                // Long addresses are cut off at the end so they fit in their fixed 20-unit row.
                addressLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(addressLabel);

                grid.Children.Add(CreateLabel(3, "SpecialtyDescription"));
                grid.Children.Add(CreateLabel(4, "RelationshipSubTypeDescription"));

                var commentsLabel = CreateLabel(5, "Comments");
                commentsLabel.FontAttributes = FontAttributes.Italic;
                grid.Children.Add(commentsLabel);

                container.Children.Add(grid);

                var separator = new BoxView
                {
                    Margin = new Thickness(10, 0, 5, 0),
                    HeightRequest = 1
                };
                // A dynamic resource lets the separator colour follow later changes to the
                // resource dictionary.
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "KangarooSeparator");
                container.Children.Add(separator);

                return container;
            }

            private static Label CreateLabel(int row, string path)
            {
                var label = new Label();
                Grid.SetRow(label, row);
                label.SetDynamicResource(VisualElement.StyleProperty, "CustomerLabel1");
                // The path is resolved against the BindingContext the label inherits, which is the
                // data item the template is applied to.
                label.SetBinding(Label.TextProperty, path);
                return label;
            }
        }
    }
}
