/*
 * Builds, in code, a list row for a visit item with the same layout as the client row. A
 * three-column grid shows a bound image, a bold bound name, and a two-row legend of colored marker
 * buttons beside labels. The legend labels bind to PendText and DoneText, and the image and name
 * bind to Image and Name on the cell's BindingContext. No state is kept beyond the constructor.
 * Platform-dependent font and button sizes are chosen once, and the grid is wrapped in a
 * horizontal StackLayout that is assigned to View.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace DrameVik.Views.Templates
{
    public class CustomCellVisitas : ViewCell
    {
        public CustomCellVisitas()
        {
            // The relative star widths give 20%, 45% and 35% of the row. For a 400-unit row that
            // is 80 for the image, 180 for the name and 140 for the legend.
            var mainGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.35, GridUnitType.Star) });

            var frame = new Frame { Margin = new Thickness(0, 5,0,5), Padding = 2, BackgroundColor = Color.White };

            var maingrid2 = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 5, 0, 5)};

            var img = new Image { HorizontalOptions = LayoutOptions.End };
            // The image takes its source from the item's Image property and occupies column 0.
            img.SetBinding(Image.SourceProperty, new Binding("Image"));

            AbsoluteLayout.SetLayoutBounds(img, new Rectangle(250.25, 0.25, 50, 50));
            mainGrid.Children.Add(img, 0,0);

            var stackhp = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, Margin = new Thickness(20, 0, 20, 0) };
            stackhp.VerticalOptions = LayoutOptions.Center;

            double fsize = 0;
            double WidthButton = 0;
            double HeightButton = 0;
            // The sizes are fixed per platform: iOS font 23 with 20x15 buttons, and Android font
            // 16 with 14x9 buttons. The default branch leaves the font at 0 and both button size
            // requests at 0.
            switch (Device.RuntimePlatform) 
            {
                case "iOS":
                  fsize = 23;
                  WidthButton = 20;
                  HeightButton = 15;
                  break;
                case "Android":
                   fsize = 16;
                   WidthButton = 14;
                   HeightButton = 9;
                  break;
                default:
                    fsize = 0;
                    break;
            }

            // The Name binding below overrides the placeholder text "Nombre".
            var label = new Label() 
            { 
                Text = "Nombre",
                FontSize = fsize,
                FontAttributes = FontAttributes.Bold
            };
             
                AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0.25, 0.25, 400, 40));
            label.SetBinding(Label.TextProperty, new Binding("Name"));

            stackhp.Children.Add(label);

            // The legend column holds two one-row grids stacked with zero spacing.
            var stackp = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, Margin = new Thickness(0,0,0,0),VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start };
            // Marker and label share each row 30/70. The first row's bottom margin of 5 separates
            // it from the second, whose column spacing is 2 instead of 0.
            var mainGridP = new Grid();
            mainGridP.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGridP.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) });
            mainGridP.ColumnDefinitions.Add(new ColumnDefinition { Width= new GridLength(0.70, GridUnitType.Star) });
            mainGridP.ColumnSpacing = 0;
            mainGridP.Margin = new Thickness(0, 0, 0, 5);

            var mainGridP2 = new Grid();
            mainGridP2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGridP2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) });
            mainGridP2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.70, GridUnitType.Star) });
            mainGridP2.ColumnSpacing = 2;

            // These buttons have no handler or command. They only show a colored rounded marker
            // whose size comes from the platform switch.
            var btnIdle = new Button { BackgroundColor = Color.FromHex("#3D8AE9"), CornerRadius = 8, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = WidthButton, HeightRequest = HeightButton};
            var btnActive = new Button { BackgroundColor = Color.FromHex("#59DD00"), CornerRadius = 8, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = WidthButton, HeightRequest = HeightButton };

            // Looking up "lblHomeEventCell2" throws KeyNotFoundException if the application
            // resources lack that key. The pending label is then bound to PendText and the done
            // label to DoneText.
            var lblIdle = new Label { Text = "Tipo1", Style = (Style)Application.Current.Resources["lblHomeEventCell2"] };
            lblIdle.SetBinding(Label.TextProperty, new Binding("PendText"));
            var lblActv = new Label { Text = "Tipo2", Style = (Style)Application.Current.Resources["lblHomeEventCell2"] };
            lblActv.SetBinding(Label.TextProperty, new Binding("DoneText"));

            mainGridP.Children.Add(btnIdle, 0, 0);
            mainGridP.Children.Add(lblIdle, 1, 0);
            mainGridP2.Children.Add(btnActive, 0, 0);
            mainGridP2.Children.Add(lblActv, 1, 0);

            stackp.Children.Add(mainGridP);
            stackp.Children.Add(mainGridP2);

            // The name goes in the middle column and the legend in the right column.
            mainGrid.Children.Add(stackhp, 1, 0);
            mainGrid.Children.Add(stackp, 2, 0);

            maingrid2.Children.Add(mainGrid);
            
            maingrid2.BackgroundColor = Color.FromHex("#F6F5F5");
            // Setting View makes the wrapping StackLayout the rendered content of every row built
            // from this template.
            View = maingrid2;
    }

    }
}
