/*
 * Builds the item template for the event edit page: each item shows its bound Description as an
 * image, fitted within a 35 by 35 box, inside a white rounded border.
 */
using DrameVik.Models;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using FFImageLoading.Forms;

namespace DrameVik.Views
{
    public partial class EventEditPage : ContentPage
    {
        private DataTemplate CreateDescriptionImageTemplate()
        {
            // The factory runs for each item view created, so every item gets its own image and
            // border rather than sharing one instance.
            return new DataTemplate(() =>
            {
                CachedImage image = new CachedImage
                {
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 35,
                    HeightRequest = 35,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit
                };
                // The Description path is resolved against each item's binding context, so the
                // shown image follows that property.
                image.SetBinding(CachedImage.SourceProperty, "Description");

                SfBorder border = new SfBorder
                {
                    BorderColor = Color.Transparent,
                    CornerRadius = new Thickness(25),
                    BackgroundColor = Color.White,
                    BorderWidth = 1,
                    Content = image
                };
                // Row and column zero only take effect when this border is placed inside a Grid.
                Grid.SetColumn(border, 0);
                Grid.SetRow(border, 0);

                return border;
            });
        }
    }
}
