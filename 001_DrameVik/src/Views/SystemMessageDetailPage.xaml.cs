/*
 * Sets the app-wide navigation bar color and hides the default back button when the page is built,
 * then leaves closing to the bound view model through its own back handler.
 */
using System;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemMessageDetailPage : ContentPage
    {
        /// <summary>
        /// Cast on every access, so it follows whatever BindingContext currently holds.
        /// </summary>
        private SystemMessageDetailViewModel _viewModel => BindingContext as SystemMessageDetailViewModel;

        public SystemMessageDetailPage()
        {
            (Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);

            InitializeComponent();
        }

        /// <summary>
        /// Event-handler signature, unlike the page's OnBackButtonPressed override.
        /// </summary>
        void OnBackButtonPressed(object sender, EventArgs e)
        {
            _viewModel.CloseCommands();
        }
    }
}
