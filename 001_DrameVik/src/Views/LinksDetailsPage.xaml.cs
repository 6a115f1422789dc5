/*
 * Opens the selected item's Url through the platform launcher whenever the bound view model's
 * SelectedItem changes, then asks the view model to go back.
 */
using System;
using System.ComponentModel;
using DrameVik.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LinksDetailsPage : ContentPage
    {
        /// <summary>
        /// Read from BindingContext on each access; null when the context is not a
        /// LinksDetailsViewModel.
        /// </summary>
        private LinksDetailsViewModel _viewModel => BindingContext as LinksDetailsViewModel;
       
        public LinksDetailsPage()
        {
            InitializeComponent();

            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
           
            if (_viewModel != null)
            {
                // Hooked up only if a matching context is already set when the page appears.
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(_viewModel.SelectedItem))
            {
                UpdateGrid();
            }
        }

        void UpdateGrid()
        {
            // Clearing the selection raises the same event, so nothing is launched then.
            if (_viewModel.SelectedItem == null)
            {
                return;
            }

            activityIndicator1.IsRunning = true;

            // The launch task is discarded, so the lines below run without waiting for it.
            _ = Launcher.OpenAsync(new Uri(_viewModel.SelectedItem.Url));

            activityIndicator1.IsRunning = false;
            _viewModel.GoBack();


        }

    }
}
