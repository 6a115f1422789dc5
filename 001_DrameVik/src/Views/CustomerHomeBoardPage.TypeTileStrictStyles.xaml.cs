/*
 * Builds the item template for customer-type tiles, each a rounded, coloured border around an
 * image with a count label and a name label beneath it. Each template property binds to the
 * current item, except the tap command, which binds through the page to its own BindingContext.
 * Styles are resolved from the page's resources first, then from the application's.
 */
using System;
using FFImageLoading.Forms;
using DrameVik.Behaviors;
using DrameVik.ViewModels;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{    
    public partial class CustomerHomeBoardPage : ContentPage
    {
        public CustomerHomeBoardPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The factory lambda runs once per rendered item, so each tile gets its own grid, border,
        /// image and behavior; bindings resolve against that item's Color, Image, Count, Name and
        /// CustomerType.
        /// </summary>
        private DataTemplate CreateCustomerTypeTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { RowSpacing = 3 };
                // Row 0 is fixed at 100 units for the image tile, while rows 1 and 2 size to the
                // count and name labels, separated by 3 units of spacing.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var border = new SfBorder
                {
                    BackgroundColor = Color.White,
                    Padding = new Thickness(10),
                    BorderWidth = 5,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    CornerRadius = new Thickness(60)
                };
                Grid.SetRow(border, 0);
                // The border colour comes from the item, so each customer type can show its own
                // colour.
                border.SetBinding(SfBorder.BorderColorProperty, "Color");

                var imageGrid = new Grid();
                imageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new CachedImage
                {
                    FadeAnimationEnabled = true
                };
                Grid.SetRow(image, 0);
                image.Style = FindStyle("ImageStyle");
                image.Aspect = Aspect.AspectFit;
                image.SetBinding(CachedImage.SourceProperty, "Image");
                // Cached images are kept for one day before being fetched again.
                image.CacheDuration = TimeSpan.FromDays(1);

                var tapBehavior = new ViewTappedButtonBehavior();
                // Using the page as the source makes the command come from the page's view model,
                // not the item, while the parameter below still binds to the item's CustomerType.
                tapBehavior.SetBinding(ViewTappedButtonBehavior.CommandProperty, new Binding("BindingContext.SelectItemCommand", source: this));
                tapBehavior.SetBinding(ViewTappedButtonBehavior.CommandParameterProperty, "CustomerType");
                tapBehavior.SetValue(ViewTappedButtonBehavior.AnimationTypeProperty, AnimationType.Scale);
                image.Behaviors.Add(tapBehavior);

                imageGrid.Children.Add(image);
                border.Content = imageGrid;
                grid.Children.Add(border);

                var countLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                countLabel.SetBinding(Label.TextProperty, "Count");
                Grid.SetRow(countLabel, 1);
                countLabel.Style = FindStyle("Label1Style");
                grid.Children.Add(countLabel);

                var nameLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(nameLabel, 2);
                nameLabel.Style = FindStyle("Label2Style");
                grid.Children.Add(nameLabel);

                return grid;
            });
        }

        /// <summary>
        /// A page-level entry wins over an application-level one with the same key, and an entry
        /// that is not a Style fails the cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
