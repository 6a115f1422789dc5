/*
 * Shows a PDF in a Syncfusion viewer for whichever item the page's view model has selected. When
 * the page appears, it subscribes to the view model's property changes. Each change of
 * SelectedItem reloads the viewer from the byte array in the item's first detail entry. A tap
 * unloads the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FFImageLoading;
using FFImageLoading.Forms;
using DrameVik.Services;
using DrameVik.ViewModels;
using Syncfusion.SfPdfViewer.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromoHelperPdfPage : ContentPage
    {
        public PromoHelperPdfPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read from the binding context on every access, and null when the context is not a
        /// PromoHelperPdfViewModel.
        /// </summary>
        PromoHelperPdfViewModel _viewModel => BindingContext as PromoHelperPdfViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The subscription is made only if the binding context is already set when the page
            // appears.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

        }

        void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(_viewModel.SelectedItem))
            {
                UpdateGrid();
            }
        }

        void UpdateGrid()
        {
            // Clearing the selection leaves the currently loaded document in place.
            if (_viewModel.SelectedItem == null)
                return;

            var fileHelper = DependencyService.Get<IFileHelperService>();

            // Only the first element of each array is read.
            var promoHelper = _viewModel.SelectedItem.PromoHelperArray[0];
            var promoHelperDetails = _viewModel.SelectedItem.PromoHelperDetailArray[0];
            var fileName = promoHelperDetails.FileName;

            var productId = promoHelper.ProductId;
            var pathArray = new List<string>();
            pathArray.Add(productId);
            // For example, ProductId "P1" with Path "a/b" gives the segments P1, a, b, which are
            // passed to the file helper.
            var folders = promoHelperDetails.Path.Split('/');
            foreach (var folder in folders)
            {
                pathArray.Add(folder);
            }

            var fileDir = fileHelper.GetLocalDirectoryPath(pathArray.ToArray());
            var pdfpath = Path.Combine(fileDir, fileName);

            // The viewer loads from the in-memory bytes, not from the combined path.
            var stream = new MemoryStream(promoHelperDetails.FileStream);
            pdfViewerControl.LoadDocument(stream);
        }

        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                // Exceptions from unloading are swallowed, so a tap never throws.
                pdfViewerControl.Unload();
            }
            catch
            {

            }
        }

    }
}
