/*
 * Code-behind for a Xamarin.Forms page: the constructor sets the app's navigation bar color from a
 * resource and hides the back button, widget taps play a short fade with a flag blocking
 * overlapping taps, and the back handler hands off to the view model.
 */
using System;
using System.Threading.Tasks;
using DrameVik.ViewModels;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class LinksPage : ContentPage
    {
        /// <summary>
        /// Null whenever BindingContext is anything other than a LinksViewModel.
        /// </summary>
        LinksViewModel _viewModel => BindingContext as LinksViewModel;
        public bool _processingTag = false;

        public uint animationDuration = 250;
        public LinksPage()
        {
            (Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);

            InitializeComponent();
        }

        private void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Clearing the selection at once means no row stays selected after a tap.
            listview1.SelectedItem = null;
        }

        public async void OnWidgetTapped(object sender, EventArgs e)
        {
            if (_processingTag)
                return;

            _processingTag = true;

            try
            {
                await AnimateItem(sender as View, animationDuration);
            }
            finally
            {
                // Resetting in finally keeps later taps from staying blocked if the animation
                // throws.
                _processingTag = false;
            }
        }
        //Animación del Botón
        async Task AnimateItem(View uiElement, uint duration)
        {
            var originalOpacity = uiElement.Opacity;
            // Each half takes duration / 2, so 250 gives 125 ms down to 0.5 opacity and 125 ms
            // back.
            await uiElement.FadeTo(0.5, duration / 2, Easing.CubicIn);
            await uiElement.FadeTo(originalOpacity, duration / 2, Easing.CubicIn);
        }
        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            _viewModel.CloseCommands();
        }


    }
}
