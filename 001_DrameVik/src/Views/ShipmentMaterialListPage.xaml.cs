/*
 * Code-behind for a Xamarin.Forms page that, on construction, recolours the app's main navigation
 * bar from a resource, hides the back button, and clears the Syncfusion list's selection whenever
 * it changes so no item stays highlighted.
 */
using System.ComponentModel;

using Xamarin.Forms;

using DrameVik.ViewModels;
using DrameVik.Models;

namespace DrameVik.Views
{
    public partial class ShipmentMaterialListPage : ContentPage
    {
        /// <summary>
        /// Evaluated on each access, so it yields null whenever the binding context is not a
        /// MaterialViewModel.
        /// </summary>
        MaterialViewModel _viewModel => BindingContext as	MaterialViewModel;

        public ShipmentMaterialListPage ()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }

        private void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            listview1.SelectedItem = null;
        }

           
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }


        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
        }
    }
}
