/*
 * Builds the tile template for a list of customer types. Each tile shows the item's image inside a
 * colored rounded border, with a count label and a name label below it. Tapping the image runs a
 * command with the item's CustomerType as its parameter. Label and image styles come from resource
 * keys, looked up first in the page's resources and then in the application's. The constructor
 * only loads the XAML part of the page.
 */
using DrameVik.Behaviors;
using DrameVik.Helpers;
using DrameVik.Models;
using DrameVik.Resources;
using DrameVik.Resx;
using DrameVik.Service;
using DrameVik.ViewModels;
using DrameVik.Views.POSViews;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using FFImageLoading.Forms;
using Xamarin.Forms.Shapes;

namespace DrameVik.Views
{
    public partial class CustomerHomeBoardPage : ContentPage
    {
        public CustomerHomeBoardPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Page resources are checked before application resources, so a page-level key hides an
        /// application-level key of the same name. When neither dictionary has the key the result
        /// is null, and the callers' Style casts then leave the default style in place.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// The factory lambda runs once per realized item and builds a new view tree each time. All
        /// bindings without a source resolve against that item's Color, Image, CustomerType, Count
        /// and Name.
        /// </summary>
        private DataTemplate CreateCustomerTypeTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { RowSpacing = 3 };
                // The first row is fixed at 100 units to hold the bordered image; the two label
                // rows below it size to their text.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var border = new SfBorder();
                border.SetValue(SfBorder.BackgroundColorProperty, Color.White);
                border.Padding = new Thickness(10);
                border.SetBinding(SfBorder.BorderColorProperty, new Binding("Color"));
                border.SetValue(SfBorder.BorderWidthProperty, 5d);
                border.HorizontalOptions = LayoutOptions.Center;
                border.VerticalOptions = LayoutOptions.Start;
                border.SetValue(SfBorder.CornerRadiusProperty, new Thickness(60));
                // The border has HorizontalOptions Center and VerticalOptions Start, so it keeps
                // its content size inside the 100-unit row instead of stretching.
                Grid.SetRow(border, 0);

                var imageGrid = new Grid();
                imageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new CachedImage
                {
                    FadeAnimationEnabled = true,
                    Style = (Style)GetStaticResource("ImageStyle"),
                    Aspect = Aspect.AspectFit,
                    CacheDuration = TimeSpan.FromDays(1)
                };
                Grid.SetRow(image, 0);
                image.SetBinding(CachedImage.SourceProperty, new Binding("Image"));

                var tapBehavior = new ViewTappedButtonBehavior();
                // The command path is read from the BindingContext of page rather than from the
                // item, while the parameter on the next line still comes from the item.
                tapBehavior.SetBinding(ViewTappedButtonBehavior.CommandProperty, new Binding("BindingContext.SelectItemCommand", source: page));
                tapBehavior.SetBinding(ViewTappedButtonBehavior.CommandParameterProperty, new Binding("CustomerType"));
                tapBehavior.SetValue(ViewTappedButtonBehavior.AnimationTypeProperty, AnimationType.Scale);
                image.Behaviors.Add(tapBehavior);

                imageGrid.Children.Add(image);
                border.Content = imageGrid;
                grid.Children.Add(border);

                var countLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetStaticResource("Label1Style")
                };
                countLabel.SetBinding(Label.TextProperty, new Binding("Count"));
                Grid.SetRow(countLabel, 1);
                grid.Children.Add(countLabel);

                var nameLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetStaticResource("Label2Style")
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                Grid.SetRow(nameLabel, 2);
                grid.Children.Add(nameLabel);

                // The outer grid is the root view of each tile.
                return grid;
            });
        }
    }
}
