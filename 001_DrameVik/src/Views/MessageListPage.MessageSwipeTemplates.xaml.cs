/*
 * Builds the two views shown when a message row is swiped. The right-swipe view shows a delete
 * icon and the left-swipe view a favorites icon, each centred in a coloured grid that fills the
 * swipe area. Each template's lambda runs whenever content is created, so every swiped row gets
 * its own image and grids. Each image also hooks a binding-context handler of this page.
 */
using DrameVik.ViewModels;
using DrameVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Connectivity;

namespace DrameVik.Views
{
    public partial class MessageListPage : ContentPage
    {
        private DataTemplate CreateMessageRightSwipeTemplate()
        {
            // The lambda is a factory, so each call builds new elements rather than sharing one
            // view between rows.
            return new DataTemplate(() =>
            {
                var rightImage = new Image
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(rightImage, 0);
                Grid.SetRow(rightImage, 0);
                // The handler is attached to each newly created image, so it runs whenever that
                // row's binding context is assigned or replaced.
                rightImage.BindingContextChanged += rightImage_BindingContextChanged;
                rightImage.Source = "Delete.png";

                // The inner grid centres the 35x35 icon, while the outer grid stretches to fill
                // the revealed area.
                var imageGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(rightImage);

                // Fill options let the background colour cover the whole revealed region behind
                // the centred icon.
                var swipeGrid = new Grid
                {
                    BackgroundColor = Color.FromHex("#DC595F"),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                swipeGrid.Children.Add(imageGrid);

                return swipeGrid;
            });
        }

        private DataTemplate CreateMessageLeftSwipeTemplate()
        {
            return new DataTemplate(() =>
            {
                var leftImage = new Image
                {
                    HeightRequest = 35,
                    WidthRequest = 35
                };
                Grid.SetColumn(leftImage, 0);
                Grid.SetRow(leftImage, 0);
                // This mirrors the delete icon's hook, but with the favorites handler.
                leftImage.BindingContextChanged += leftImage_BindingContextChanged;
                leftImage.BackgroundColor = Color.Transparent;
                leftImage.Source = "Favorites.png";

                var imageGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(leftImage);

                var swipeGrid = new Grid
                {
                    BackgroundColor = Color.FromHex("#009EDA"),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                swipeGrid.Children.Add(imageGrid);

                return swipeGrid;
            });
        }
    }
}
