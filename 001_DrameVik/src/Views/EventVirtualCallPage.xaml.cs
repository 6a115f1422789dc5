/*
 * Builds the virtual call event registration screen: the constructor sets the bar color, hides the
 * back button, loads the customer image and binds a border's colors to the view model's
 * SelectedItem. On appearing it subscribes to the view model's property changes, and once IsLoaded
 * becomes true it adds one edit view per matching CRM config entry to stkGeneral, in Sort order,
 * then hides the loading dialog. The home and back buttons ask for confirmation with a message
 * looked up by ID before calling the view model.
 */
using DrameVik.Models;
using DrameVik.Views.Templates;
using Rg.Plugins.Popup.Services;
using FFImageLoading.Forms;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Linq;
using DrameVik.ViewModels;
using System.ComponentModel;
using System.Threading;
using Xamarin.Essentials;
using DrameVik.Services;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventVirtualCallPage : ContentPage
    {
        public string Mensaje { get; set; }
        /// <summary>
        /// Read from BindingContext on every access, so it is null when the context is unset or of
        /// another type; OnAppearing checks for that before subscribing.
        /// </summary>
        private EventVirtualCallViewModel _viewModel => BindingContext as EventVirtualCallViewModel;

        public EventVirtualCallPage()
        {
            (Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            // The URL is Constants.UrlCrmImage formatted with the session's Service and
            // SalesForceId, followed by Custimg and ".png".
            theImage.Source = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId) + Global.Default.Custimg + ".png";

            var conveter = new ConverterHistoryEvent();
            // Each of the border's two color properties gets its own binding to SelectedItem, and
            // both bindings use the same converter instance.
            var binding = new Binding("SelectedItem") { Mode = BindingMode.TwoWay, Converter = conveter };
            var binding1 = new Binding("SelectedItem") { Mode = BindingMode.TwoWay, Converter = conveter };
            test.SetBinding(Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, binding);
            test.SetBinding(Syncfusion.XForms.Border.SfBorder.BorderColorProperty, binding1);
        }
        void OnBackButtonPressed(object sender, EventArgs e)
        {
        }
        void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {

            // Example: content 1500, scroll view 800 and button section 100 give 600, so scrolling
            // past 600 hides MyImage and scrolling back shows it.
            double maxScroll = scrolevent.ContentSize.Height - (scrolevent.Height + eventbtnseccion.Height);

            if (e.ScrollY > maxScroll)
            {
                MyImage.IsVisible = false;
            }
            else
            {
                MyImage.IsVisible = true;
            }
        }
        private async void HomeButton(object sender, EventArgs e)
        {
            Mensaje = "";
            string msg = ((App)Application.Current).ObtenerMensaje("ID0372");
            Mensaje = msg;
            // DisplayAlert returns true only when "Si" is tapped, so "No" leaves the page
            // unchanged.
            var isAccept = await DisplayAlert("Aviso", Mensaje, "Si", "No");
            if (isAccept)
            {
                await _viewModel.HomeButton();
            }
            
        }
        private async void BackButton(object sender, EventArgs e)
        {
            Mensaje = "";
            string msg = ((App)Application.Current).ObtenerMensaje("ID0320");
            Mensaje = msg;
            var isAccept = await DisplayAlert("Aviso", Mensaje, "Si", "No");
            if (isAccept)
            {
                _viewModel.backbutton();
            }
            
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

        }
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsLoaded")
            {
                // Controls are built only when the flag turns true; a change to false does
                // nothing.
                if (_viewModel.IsLoaded.Value)
                {
                    
                
                if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                {
                        // Keeps section entries for the virtual call register that are visible or
                        // editable and whose customer type matches the selected item or is "ALL",
                        // ordered by Sort.
                        foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_EVENT_REGISTER_VIRTUAL_CALL && (s.Visible || s.Editable == true) && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                        {
                            {
                                var control = GetControlForSection(item);
                                
                                // Fields that GetControlForSection does not map return null and
                                // are skipped.
                                if (control != null)
                                    stkGeneral.Children.Add(control);
                            }
                        }
                    }
                    // Runs even when CrmConfig is null or empty; it pauses 100 ms on the calling
                    // thread before the loading dialog is hidden.
                    Thread.Sleep(100);
                    UserDialogs.Instance.HideLoading();
                }
            }
        }
        /// <summary>
        /// Maps CrmField to one of four edit views, each given this page's view model as its
        /// BindingContext so they share its state; any other field yields null.
        /// </summary>
        private View GetControlForSection(CrmConfigModel model)
        {
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO)
                return new EventVirtualCallEditInfo(model) { BindingContext = _viewModel };

            if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO2)
                return new EventVirtualCallEditPromo(model) { BindingContext = _viewModel };

            if (model.CrmField == Constants.CRM_EVENT_REGISTER_NOTES)
                return new EventVirtualCallEditNote(model) { BindingContext = _viewModel };

            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INVENT)
                return new EventVirtualCallEditInventory(model) { BindingContext = _viewModel };

            return null;
        }
    }
}
