using Xamarin.Forms;

namespace DrameVik.Views
{
    /// <summary>
    /// The customer-type tiles and the new-customer popup header that InitializeComponent
    /// (CustomerHomeBoardPage.2) builds from; the popup content is LoadDataTemplate (.4).
    /// </summary>
    public partial class CustomerHomeBoardPage
    {
        private object LoadItemsTemplate() => LoadTile();

        private object LoadItems2Template() => LoadTile();

        // A tile: the type's image, name and counts; tapping it opens that type's customers.
        private View LoadTile()
        {
            var image = new Image { HeightRequest = 50 };
            image.SetBinding(Image.SourceProperty, "Image");
            var name = new Label { HorizontalTextAlignment = TextAlignment.Center };
            name.SetBinding(Label.TextProperty, "Name");
            var count = new Label { HorizontalTextAlignment = TextAlignment.Center };
            count.SetBinding(Label.TextProperty, "Count");
            var tile = new StackLayout { Padding = 5, Children = { image, name, count } };
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemCommand", source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CustomerType");
            tile.GestureRecognizers.Add(tap);
            return tile;
        }

        private object LoadPopupHeaderTemplate()
        {
            return new Label { Text = "Nuevo cliente", FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        }
    }
}
