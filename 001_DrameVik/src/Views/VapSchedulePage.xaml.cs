/*
 * Code-behind for a schedule page: the constructor recolors the app's main navigation bar from a
 * resource and hides the back button, while handlers forward back presses to the view model and
 * toggle the date control open or closed.
 */
using FFImageLoading.Forms;
using DrameVik.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VapSchedulePage : ContentPage
    {

        /// <summary>
        /// Re-read from BindingContext on every access and null unless that context is a
        /// VapScheduleViewModel.
        /// </summary>
        private VapScheduleViewModel _viewModel => BindingContext as VapScheduleViewModel;

        public VapSchedulePage()
		{
            (App.Current as App).MainPageReference.BarBackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent ();
		}

        void OnBackButtonPressed(object sender, EventArgs e)
        {
            _viewModel.CloseCommand();
        }

        void Handle_Clicked(object sender, EventArgs e)
        {
            this.date.IsOpen = !this.date.IsOpen;
        }

    }
}
