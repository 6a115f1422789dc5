/*
 * Builds the item and swipe views for the page's two lists, the relationship list and the map
 * list. ItemView stacks one CustomerLabel1-styled label per binding path over a separator line,
 * and each loader class holds the page in root so it can reach the page's own template factories
 * and event handlers. Relationship rows get their swipe panels from the page's
 * CreateEditSwipeTemplate and CreateDeleteSwipeTemplate. The map's right swipe panel is built here
 * and hooks the page's rightImage2_BindingContextChanged.
 */
using FFImageLoading.Forms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;

namespace DrameVik.Views
{
    /// <summary>
    /// The controls InitializeComponent (CustomerRelationship2Page.xaml.cs) builds, and the item and
    /// swipe views of its two lists.
    /// </summary>
    public partial class CustomerRelationship2Page
    {
        private CachedImage image1;
        private SfTabView tabView;
        private SfButton btnAgregar;
        private SfButton btnAgregar2;
        private SfListView lvRelation;
        private SfListView lvMap;
        /// <summary>
        /// These templates are held for the lists' swipe views. The loaders below build their
        /// content fresh from root instead of reading these fields.
        /// </summary>
        private DataTemplate RightSwipeTemplate4;
        private DataTemplate LeftSwipeTemplate4;
        private DataTemplate RightSwipeTemplate5;

        // One label per path, styled CustomerLabel1, over a separator.
        private static View ItemView(params string[] paths)
        {
            var stack = new StackLayout { Padding = new Thickness(10), Spacing = 4 };
            foreach (var path in paths)
            {
                var label = new Label();
                // SetDynamicResource keeps the label following CustomerLabel1 if that resource is
                // replaced later, unlike a one-off lookup.
                label.SetDynamicResource(VisualElement.StyleProperty, "CustomerLabel1");
                // Each path binds against the row's item, so the order of the paths is the order
                // of the lines in the row.
                label.SetBinding(Label.TextProperty, path);
                stack.Children.Add(label);
            }
            // A one-unit-high BoxView after the labels acts as the row divider, coloured from
            // KangarooSeparator.
            var separator = new BoxView { HeightRequest = 1 };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "KangarooSeparator");
            stack.Children.Add(separator);
            return stack;
        }

        private sealed class RelationItemTemplateLoader
        {
            /// <summary>
            /// This is the owning page. ItemView is static, so this loader never reads it.
            /// </summary>
            public CustomerRelationship2Page root;

            /// <summary>
            /// There are six lines per relationship row, from its customer type down to its
            /// comments.
            /// </summary>
            public object LoadDataTemplate() => ItemView("CustomerTypeDescription", "CustomerName", "CustomerAddressLine", "SpecialtyDescription", "RelationshipSubTypeDescription", "Comments");
        }

        private sealed class RelationRightSwipeTemplateLoader
        {
            public CustomerRelationship2Page root;

            /// <summary>
            /// root must be set before the list asks for content, or this throws
            /// NullReferenceException. Each call creates and inflates a new template, so every row
            /// gets its own panel.
            /// </summary>
            public object LoadDataTemplate() => root.CreateDeleteSwipeTemplate().CreateContent();
        }

        private sealed class RelationLeftSwipeTemplateLoader
        {
            public CustomerRelationship2Page root;

            /// <summary>
            /// As with the right swipe, root must be set first, and each call inflates a fresh
            /// template from the page.
            /// </summary>
            public object LoadDataTemplate() => root.CreateEditSwipeTemplate().CreateContent();
        }

        private sealed class MapItemTemplateLoader
        {
            public CustomerRelationship2Page root;

            /// <summary>
            /// There are eight lines per map row, from the name down to the other information.
            /// </summary>
            public object LoadDataTemplate() => ItemView("Name", "PositionDescription", "AreaDescription", "DecisionDescription", "StyleDescription", "Phone", "Email", "OtherInfo");
        }

        // The delete panel of a link: its image's tap deletes the swiped link.
        private sealed class MapRightSwipeTemplateLoader
        {
            public CustomerRelationship2Page root;

            public object LoadDataTemplate()
            {
                var image = new Image { Source = "Delete.png", HeightRequest = 40, WidthRequest = 40 };
                // The handler is attached before the list gives the image its item, so it runs
                // when that item arrives.
                image.BindingContextChanged += root.rightImage2_BindingContextChanged;
                // The inner grid centres the 40×40 image on the red background that fills the
                // swipe area.
                return new Grid { BackgroundColor = Color.FromRgb(220, 89, 95), Children = { new Grid { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Children = { image } } } };
            }
        }
    }
}
