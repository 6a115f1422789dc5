/*
 * Builds a sort-options popup entirely in code: a rounded white card pinned to the bottom-right
 * corner that lists a title, three category labels, a separator and two ordering labels. The
 * page's binding context is a view model built with a navigation service from DependencyService.
 * Entry and exit use a scale animation, and the content fades to 0.9 opacity once shown and back
 * to full opacity as removal starts.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DrameVik.Services;
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Animations;
using DrameVik.Models;

namespace DrameVik.Views
{
    public class SortByPopupPage : PopupPage
    {
        public ObservableCollection<ClienteModel> Opciones { get; set; }
        public SortByPopupPage()
        {

            // The view model gets the INavService implementation registered with Xamarin.Forms
            // DependencyService.
            BindingContext = new SortByPopupViewModel(DependencyService.Get<INavService>());


            // End alignment on both axes, with a right and bottom margin of 30, anchors the card
            // in the bottom-right corner. The transparent background lets the popup's overlay show
            // around it.
            var MainStackLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                Padding = 0,
                Margin = new Thickness(0, 0, 30, 30),
                BackgroundColor = Color.Transparent
            };

            // A Frame holds only one child, so every row goes into listStackLayout, which becomes
            // its Content.
            var listFrame = new Frame()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions =  LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                CornerRadius = 20
            };


            // Spacing of 1 keeps the rows almost touching, so the larger gaps come from blank
            // labels and the separator's margins.
            var listStackLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Vertical,
                Spacing = 1
            };

            // Colors are looked up by key in the application resources, so a missing key makes the
            // constructor throw when the popup is built.
            var listLabel = new Label()
            {
                Text = "Ordenar Por",
                FontSize = 23,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };


            // This single-space label serves as a blank spacer row under the title.
            var listLabelMaster = new Label()
            {
                Text = " "
                
            };


            var listLabel2 = new Label()
            {
                Text = "Médico",
                FontSize = 18,
                FontAttributes = FontAttributes.None,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"] 
            };

            var listLabel3 = new Label()
            {
                Text = "Farmacia/pdv",
                FontSize = 18,
                FontAttributes = FontAttributes.None,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };

            var listLabel4 = new Label()
            {
                Text = "Hospital",
                FontSize = 18,
                FontAttributes = FontAttributes.None,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };


            var listLabel2M = new Label()
            {
                Text = " "
            };

            // A 1-unit-high line with 15 above and 18 below separates the category group from the
            // ordering group.
            var boxView = new BoxView
            {
                HeightRequest = 1,
                WidthRequest = 100,
                BackgroundColor = (Color)Application.Current.Resources["KangarooSeparator"],
                Margin = new Thickness(0, 15, 0, 18)
            };

            var listLabel23 = new Label()
            {
                Text = "De mayor a menor",
                FontSize = 18,
                FontAttributes = FontAttributes.None,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };


            var listLabel233 = new Label()
            {
                Text = "De menor a mayor",
                FontSize = 18,
                FontAttributes = FontAttributes.None,
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };

            // The order of these Add calls is the top-to-bottom order of the rows on screen.
            listStackLayout.Children.Add(listLabel);
            listStackLayout.Children.Add(listLabelMaster);
            listStackLayout.Children.Add(listLabel2);
            listStackLayout.Children.Add(listLabel3);
            listStackLayout.Children.Add(listLabel4);
            listStackLayout.Children.Add(boxView);
            listStackLayout.Children.Add(listLabel23);
            listStackLayout.Children.Add(listLabel233);

            listFrame.Content = listStackLayout;


            MainStackLayout.Children.Add(listFrame);

            // On entry the content scales from 1.2 down to normal size over 400 ms. On exit it
            // shrinks toward 0.8 over 300 ms. HasBackgroundAnimation also animates the dimmed
            // overlay.
            var animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8,
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.CubicOut,
                HasBackgroundAnimation = true
            };

            // Set the animation for this popup
            this.Animation = animation;

            // With false, taps on the overlay are not passed through to the page underneath.
            BackgroundInputTransparent = false;

            // Assign the content of the page
            Content = MainStackLayout;

        }
        /// <summary>
        /// The (object, EventArgs) signature lets this handler be attached to a click or tap event.
        /// PopAsync removes the topmost popup from the PopupNavigation stack.
        /// </summary>
        private async void OnClose(object sender, EventArgs e)
        {
            // Close the last page push
            await PopupNavigation.Instance.PopAsync();
        }

        // Called when the popup finish his preparation animation
        protected override Task OnAppearingAnimationEndAsync()
        {
            // Fade the popup content slightly
            return Content.FadeTo(0.9, 250);
        }

        // Called when the pop start it's removal animation
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Show the popup content
            return Content.FadeTo(1, 250);
        }


    }
}
