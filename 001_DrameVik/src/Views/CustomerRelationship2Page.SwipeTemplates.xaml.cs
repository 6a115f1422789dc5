/*
 * Builds two swipe-panel templates for this page: a red panel centred on a delete icon and a blue
 * panel centred on an edit icon. Each template puts a fixed-size image inside a centred grid,
 * places that grid inside a colour-filled grid, and attaches a page handler to the image's
 * BindingContextChanged event.
 */
using Syncfusion.ListView.XForms;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace DrameVik.Views
{
    public partial class CustomerRelationship2Page : ContentPage
    {
        // Swipe panel with the delete icon
        private DataTemplate CreateDeleteSwipeTemplate()
        {
            // The factory lambda runs each time a panel is created, so every panel gets its own
            // image and its own event subscription.
            return new DataTemplate(() =>
            {
                var deleteImage = new Image
                {
                    HeightRequest = 40,
                    WidthRequest = 40,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(deleteImage, 0);
                Grid.SetRow(deleteImage, 0);
                // This subscription lets the page's handler react each time a panel is bound to a
                // different item.
                deleteImage.BindingContextChanged += rightImage1_BindingContextChanged;
                deleteImage.Source = "Delete.png";

                var iconGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                iconGrid.Children.Add(deleteImage);

                // The outer grid fills the whole swipe area so the colour covers it, while the
                // inner grid keeps the icon centred.
                var panel = new Grid
                {
                    BackgroundColor = Color.FromRgb(220, 89, 95),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                panel.Children.Add(iconGrid);
                return panel;
            });
        }

        // Swipe panel with the edit icon
        private DataTemplate CreateEditSwipeTemplate()
        {
            return new DataTemplate(() =>
            {
                var editImage = new Image
                {
                    HeightRequest = 45,
                    WidthRequest = 45,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(editImage, 0);
                Grid.SetRow(editImage, 0);
                // The edit icon uses its own handler and is 45 units square, slightly larger than
                // the 40-unit delete icon.
                editImage.BindingContextChanged += LeftImage1_BindingContextChanged;
                editImage.Source = "editCustomer.png";

                var iconGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                iconGrid.Children.Add(editImage);

                var panel = new Grid
                {
                    BackgroundColor = Color.FromRgb(0, 158, 218),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                panel.Children.Add(iconGrid);
                return panel;
            });
        }
    }
}
