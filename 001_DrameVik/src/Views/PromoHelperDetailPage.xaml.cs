/*
 * Displays the promo item selected in the bound view model and redraws whenever SelectedItem
 * changes. For HTML promos it decodes each detail file and strips folder prefixes from the main
 * entry's markup so its references point into one flat folder. It then writes every file under a
 * per-product local directory, built from the product id and the file's slash-separated path, and
 * gives the main markup to the web view. For PNG or JPG items it writes the bytes to that
 * directory and points the image view at the file. In the HTML and image branches, IsValidSegment
 * checks path segments and file names before anything is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using DrameVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class PromoHelperDetailPage : ContentPage
    {
        /// <summary>
        /// Read from BindingContext on every access, so it is null until a
        /// PromoHelperDetailViewModel is bound and follows any later rebinding.
        /// </summary>
        private ViewModels.PromoHelperDetailViewModel _viewModel => BindingContext as ViewModels.PromoHelperDetailViewModel;
        public PromoHelperDetailPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel != null)
            {
                // Removing the handler before adding it keeps one subscription when the page
                // appears more than once, so UpdateGrid runs once per change.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {

            // Only a change to SelectedItem triggers a redraw; other property changes are ignored.
            if (args.PropertyName == nameof(_viewModel.SelectedItem))
            {
                UpdateGrid();
            }
        }
        private void UpdateGrid()
        {
            // With no selection the method returns before the indicator starts.
            if (_viewModel.SelectedItem == null)
                return;
            activityIndicator1.IsRunning = true;
            var fileService = DependencyService.Get<IFileHelperService>();
            var html = "";

            // The first entry of PromoHelperArray sets the promo type and supplies the product id
            // used for every file's directory.
            var oItem = _viewModel.SelectedItem.PromoHelperArray[0];
            if (oItem.PromoType.ToUpper() == "HTML")
            {
                foreach (var file in _viewModel.SelectedItem.PromoHelperDetailArray)
                {
                    // The third argument lets a byte order mark in the data override UTF-8 when
                    // the bytes are decoded.
                    var html_main = new StreamReader(new MemoryStream(file.FileStream), Encoding.UTF8, true).ReadToEnd();
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            if (file.MainEntry)
                            {
                                // Replace acts on the whole text, so each listed prefix is removed
                                // wherever it appears and references such as "css/site.css" become
                                // "site.css".
                                html_main = html_main.Replace("images/", "");
                                html_main = html_main.Replace("assets/Img/", "");
                                html_main = html_main.Replace("images2/", "");

                                html_main = html_main.Replace("css/", "");
                                html_main = html_main.Replace("css2/", "");
                                html_main = html_main.Replace("js/", "");


                                // html keeps the main entry's rewritten markup; on platforms other
                                // than iOS and Android it stays empty, while html_main is still
                                // written to disk unchanged.
                                html = html_main;
                            }
                            break;
                        case Device.Android:
                            if (file.MainEntry)
                            {
                                html_main = html_main.Replace("images/", "");
                                // Android also strips "./", so "./css/a.css" becomes "css/a.css"
                                // here and then "a.css" after the css replacement below.
                                html_main = html_main.Replace("./", "");

                             
                                    html_main = html_main.Replace("assets/Img/", "");
                                html_main = html_main.Replace("images2/", "");

                                html_main = html_main.Replace("css/", "");
                                html_main = html_main.Replace("css2/", "");
                                html_main = html_main.Replace("js/", "");
                                html = html_main;
                            }
                            break;
                        case Device.UWP:
                            break;
                        default:
                            break;
                    }

                    var fileName = file.FileName;
                    var productId = oItem.ProductId;


                    // Product id first, then each part of file.Path; for example, product "P1"
                    // with path "Deploy/css" gives P1, Deploy, css. Leading, trailing or doubled
                    // slashes produce empty segments, which are accepted.
                    List<string> items = new List<string> {productId };
                    foreach (var temp in file.Path.Split('/'))
                    {
                        items.Add(temp);
                    }

                    // Files with a ".", ".." or rooted segment, or a separator inside a segment,
                    // are skipped, as are file names that are empty or fail the same checks.
                    if (!items.TrueForAll(s => IsValidSegment(s, true)) || !IsValidSegment(fileName, false))
                        continue;

                    var path = System.IO.Path.Combine(fileService.GetLocalDirectoryPath(items.ToArray()), fileName);

                    // Non-main files are written as their raw bytes; the main entry is written as
                    // its rewritten text.
                    if (!file.MainEntry)
                    {
                        var memory = new MemoryStream(file.FileStream);



                        var bytes = new byte[memory.Length];
                        // FileMode.Create replaces any file already at this path.
                        using (var fs = new FileStream(path, FileMode.Create))
                        {

                            using (memory)
                            {
                                memory.Read(bytes, 0, (int)memory.Length);
                            }
                            var count = bytes.Length;
                            fs.Write(bytes, 0, count);


                        }
                    }
                    else
                    {
                        File.WriteAllText(path, html_main);
                    }

                }

                
                var htmlSource = new HtmlWebViewSource();
                htmlSource.Html = html;
            
                // On iOS the base URL is the product's "Deploy" folder, so flattened references
                // resolve there; other platforms get no base URL.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    htmlSource.BaseUrl = System.IO.Path.Combine(fileService.GetLocalDirectoryPath(oItem.ProductId), "Deploy");
                }
                activityIndicator1.IsRunning = false;
                webView.Source = htmlSource;
                return;

            }
            else if(oItem.PromoType.ToUpper() == "PDF")
            {
                // Both views are hidden for PDF promos, and this branch writes no file.
                webView.IsVisible = false;
                imageGral.IsVisible = false;
                var item = _viewModel.SelectedItem.PromoHelperDetailArray[0];



                var fileName = item.FileName;
                var productId = oItem.ProductId;
                List<string> items = new List<string> {productId };
                foreach (var temp in item.Path.Split('/'))
                {
                    items.Add(temp);
                }

                var path = System.IO.Path.Combine(fileService.GetLocalDirectoryPath(items.ToArray()), fileName);
                var memory = new MemoryStream(item.FileStream);
                activityIndicator1.IsRunning = false;
                return;




            }
            else 
            {
                webView.IsVisible = false;
                imageGral.IsVisible = true;
                // The image branch uses only the first detail file.
                var item = _viewModel.SelectedItem.PromoHelperDetailArray[0];
                var fileName = item.FileName;
                var productId = oItem.ProductId;
                List<string> items = new List<string> { productId };
                foreach (var temp in item.Path.Split('/'))
                {
                    items.Add(temp);
                }

                // An invalid segment or file name ends the image branch early, with the indicator
                // stopped and no image set.
                if (!items.TrueForAll(s => IsValidSegment(s, true)) || !IsValidSegment(fileName, false))
                {
                    activityIndicator1.IsRunning = false;
                    return;
                }

                var path = System.IO.Path.Combine(fileService.GetLocalDirectoryPath(items.ToArray()), fileName);
                var imagepath = "";
                // The file type comparison ignores case; for any type other than PNG or JPG
                // nothing is written and the path is passed to the image view as it is.
                if (item.FileType.ToUpper() == "PNG" || item.FileType.ToUpper() == "JPG")
                {
                    var memory = new MemoryStream(item.FileStream);
                    

                    var bytes = new byte[memory.Length];
                    using (var fs = new FileStream(path, FileMode.Create))
                    {

                        using (memory)
                        {
                            memory.Read(bytes, 0, (int)memory.Length);
                        }
                        var count = bytes.Length;
                        fs.Write(bytes, 0, count);


                    }
                }
                imagepath = path;
                activityIndicator1.IsRunning = false;
                imageGral.Source = imagepath;
            }
        }

        /// <summary>
        /// Null always fails, and an empty string passes only when allowEmpty is true. Otherwise
        /// ".", "..", any slash or backslash, and rooted values are rejected, so "Deploy" passes
        /// while ".." and "/tmp" fail.
        /// </summary>
        private static bool IsValidSegment(string segment, bool allowEmpty)
        {
            if (segment == null)
                return false;
            if (segment.Length == 0)
                return allowEmpty;
            return segment != "." && segment != ".."
                && segment.IndexOf('/') < 0 && segment.IndexOf('\\') < 0
                && !System.IO.Path.IsPathRooted(segment);
        }
    }
}
