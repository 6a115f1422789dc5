using Xamarin.Forms;

namespace DrameVik.Views
{
    /// <summary>
    /// The list item and the filter popup that InitializeComponent (ValidationListPage.xaml.cs)
    /// builds from; the item is CreateValidationItemView (.3).
    /// </summary>
    public partial class ValidationListPage
    {
        private object LoadItemTemplate() => CreateValidationItemView();

        private object LoadPopupHeaderTemplate()
        {
            return new Label { Text = "Filtros", FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        }

        // The name search over the list, with the popup page as binding source.
        private object LoadPopupContentTemplate()
        {
            var search = new KEntry { Placeholder = "Nombre" };
            search.SetBinding(Entry.TextProperty, new Binding("BindingContext.SearchText", source: this));
            var go = new KButton { Text = "Buscar" };
            go.SetBinding(Button.CommandProperty, new Binding("BindingContext.SearchCommand", source: this));
            return new StackLayout { Padding = 10, Children = { search, go } };
        }
    }
}
