/*
 * Content view whose constructor taking a CrmConfigModel copies its Label into lblTitle, then
 * hides that label.
 */
using DrameVik.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerAddressData : ContentView
    {
        /// <summary>
        /// Re-reads BindingContext on every access and yields null when it is not a
        /// CustomerDetailViewModel.
        /// </summary>
        private ViewModels.CustomerDetailViewModel _viewModel => BindingContext as ViewModels.CustomerDetailViewModel;
        public CustomerAddressData()
        {
            InitializeComponent ();
        }
        public CustomerAddressData(CrmConfigModel model)
        {
            // Must run before lblTitle is touched, since it creates the XAML elements.
            InitializeComponent();
            lblTitle.Text = model.Label;
            lblTitle.IsVisible = false;
        }
    }
}
