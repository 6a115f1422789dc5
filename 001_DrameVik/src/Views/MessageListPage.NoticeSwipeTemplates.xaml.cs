/*
 * Builds the two swipe-action views for the message list as DataTemplates. Each factory returns a
 * full-size colored grid that centers a 35 by 35 icon. The right template shows a delete icon on
 * red, and the left shows a favorites icon on blue. Each icon wires its BindingContextChanged
 * event to a handler of the page.
 */
using Syncfusion.SfDataGrid.XForms;
using DrameVik.Models;
using Xamarin.Essentials;
using Realms;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Syncfusion.SfDataGrid.XForms.Control;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class MessageListPage : ContentPage
    {
        private DataTemplate CreateRightSwipeTemplate()
        {
            // The lambda runs each time the template is instantiated, so each swipe view gets its
            // own image, grids and event subscription.
            return new DataTemplate(() =>
            {
                var rightImage = new Image
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    BackgroundColor = Color.Transparent,
                    Source = ImageSource.FromFile("Delete.png")
                };
                Grid.SetColumn(rightImage, 0);
                Grid.SetRow(rightImage, 0);
                // The handler fires whenever this image's binding context changes, such as when
                // the view is bound to a row's item.
                rightImage.BindingContextChanged += rightImage1_BindingContextChanged;

                // This inner grid is centered, so the icon sits in the middle of the colored area.
                var imageGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(rightImage);

                // Fill on both axes lets the red background cover the whole swipe area behind the
                // icon.
                var swipeGrid = new Grid
                {
                    BackgroundColor = Color.FromRgb(220, 89, 95),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                swipeGrid.Children.Add(imageGrid);
                return swipeGrid;
            });
        }

        private DataTemplate CreateLeftSwipeTemplate()
        {
            return new DataTemplate(() =>
            {
                var leftImage = new Image
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    BackgroundColor = Color.Transparent,
                    Source = ImageSource.FromFile("Favorites.png")
                };
                Grid.SetColumn(leftImage, 0);
                Grid.SetRow(leftImage, 0);
                // Like the right template, but with its own handler for the favorites icon.
                leftImage.BindingContextChanged += leftImage1_BindingContextChanged;

                var imageGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(leftImage);

                var swipeGrid = new Grid
                {
                    BackgroundColor = Color.FromRgb(0, 158, 218),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                swipeGrid.Children.Add(imageGrid);
                return swipeGrid;
            });
        }
    }
}
