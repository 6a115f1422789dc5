/*
 * Code-behind for a tabbed page that tints the app's navigation bar, hides the default back button
 * and passes UI events to its view model. Tab changes load a status-coded data set, and both back
 * handlers call CloseCommands.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.XForms.TabView;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.XForms.TabView.SelectionChangedEventArgs;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerHistoryABCPage : ContentPage
    {
        private Acr.UserDialogs.IUserDialogs instance = Acr.UserDialogs.UserDialogs.Instance;

        /// <summary>
        /// Resolved from BindingContext on each access; it is null when the context is not a
        /// CustomerHistoryABCViewModel.
        /// </summary>
        private CustomerHistoryABCViewModel _viewModel => BindingContext as CustomerHistoryABCViewModel;

        public CustomerHistoryABCPage()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            // With the default back button hidden, going back is left to the handlers below.
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }

        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            _viewModel.CloseCommands();
        }

        public void ChangeTab(object o, SelectionChangedEventArgs arg)
        {
            // The tab index selects a status code; for example, index 2 loads "RJCT". Indexes
            // outside 0–4 load nothing.
            switch (arg.Index)
            {
                case 0:
                    _viewModel.LoadData("PEND");
                    break;
                case 1:
                    _viewModel.LoadData("ACPT");
                    break;
                case 2:
                    _viewModel.LoadData("RJCT");
                    break;
                case 3:
                    _viewModel.LoadData("AUTO");
                    break;
                case 4:
                    _viewModel.LoadData("ADMN");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does the same as OnBackButtonPressed.
        /// </summary>
        public void GOBACK(object o, System.EventArgs arg)
        {
            _viewModel.CloseCommands();
        }
    }
}
