/*
 * Shows an event preview that pins the selected customer's location on a map and, once event data
 * arrives, embeds a statistics view. The constructor builds the map and a location button inside
 * stkMap, binds a border's colors to the view model's SelectedItem, and opens a loading dialog.
 * OnAppearing subscribes to the view model's PropertyChanged. Each EventInfoItem change then runs
 * UpdateMap, which reads the customer coordinates, adds a green pin and centers the map. The
 * button re-runs UpdateMap on demand, and scrolling toggles an image near the bottom of the
 * content.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.Schedule;
using Acr.UserDialogs;
using Xamarin.Forms.GoogleMaps;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Essentials;
using DrameVik.Controls;
using DrameVik.Views.Templates;
using GeolocationNetStandard;
using FFImageLoading.Forms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.ListView.XForms;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventPreview2Page : ContentPage
    {
        private CustomGalvorioMap map;
        /// <summary>
        /// Recast from BindingContext on every access, so it is null whenever the binding context
        /// is not an EventPreviewViewModel.
        /// </summary>
        private EventPreviewViewModel _viewModel => BindingContext as EventPreviewViewModel;

        public EventPreview2Page()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();

            string UrlImage = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);
            theImage.Source = UrlImage + Global.Default.Custimg + ".png";


            // The dialog stays open until the view model raises an EventInfoItem change, which
            // OnViewModelPropertyChanged handles.
            UserDialogs.Instance.ShowLoading("Cargando", MaskType.Black);
            UserDialogs.Instance.ShowLoading("Cargando", MaskType.Black);
            NavigationPage.SetHasBackButton(this, false);

            ConverterHistoryEvent converterEvent = new ConverterHistoryEvent();

            // Both bindings share one converter on SelectedItem, so the border's fill and outline
            // colors change together whenever the selected item changes.
            Binding bindingColor = new Binding("SelectedItem");
            bindingColor.Mode = BindingMode.OneWay;
            bindingColor.Converter = converterEvent;

            Binding bindBackgroundColor = new Binding("SelectedItem");
            bindBackgroundColor.Mode = BindingMode.OneWay;
            bindBackgroundColor.Converter = converterEvent;

            test.SetBinding(SfBorder.BackgroundColorProperty, bindingColor);
            test.SetBinding(SfBorder.BorderColorProperty, bindBackgroundColor);


            map = new CustomGalvorioMap
            {
                IsShowingUser = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            stkMap.Children.Add(map);
            // Starts at position (0, 0) with a one-mile radius until UpdateMap recenters the map
            // on the customer.
            map.MoveToRegion(MapSpan.FromCenterAndRadius(
                new Position(0, 0),
                Distance.FromMiles(1)), false);

            SfButton btn = new SfButton()
            {
                Text = "Ver Ubicación"
            };
            btn.Clicked += Button_Clicked;
            stkMap.Children.Add(btn);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                // The handler is attached only if an EventPreviewViewModel is already the binding
                // context when the page appears; otherwise neither map updates nor the dialog
                // dismissal follow.
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

       

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // A location counts as registered only when the latitude is non-null and above zero;
            // null, zero or negative latitudes show the alert instead.
            if (_viewModel.EventInfoItem.CustomerLatitude != null && _viewModel.EventInfoItem.CustomerLatitude > 0)
            {
                UpdateMap();
            }
            else
            {
                await UserDialogs.Instance.AlertAsync("El cliente no tiene una geolocalización registrada");
            }
        }
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The first EventInfoItem change adds the statistics page to StkSec; every change
            // closes the loading dialog shown in the constructor.
            if (args.PropertyName == "EventInfoItem")
            {
                UpdateMap();
                UserDialogs.Instance.HideLoading();
                if (StkSec.Children.Count > 0)
                    return;
                // The statistics view gets the same view model both through its constructor and as
                // its binding context.
                EventStaticsRxPage _eventStaticsRxPage = new EventStaticsRxPage(_viewModel);
                _eventStaticsRxPage.BindingContext = _viewModel;
                StkSec.Children.Add(_eventStaticsRxPage);
            }
        }
        void UpdateMap()
        {
            // Both guards leave the map untouched. Longitude is read with .Value, so it must be
            // present whenever latitude is.
            if (_viewModel.EventInfoItem == null)
                return;

            if (_viewModel.EventInfoItem.CustomerLatitude == null)
                return;

            double latitude = _viewModel.EventInfoItem.CustomerLatitude.Value;
            double longitude = _viewModel.EventInfoItem.CustomerLongitude.Value;

            Pin pinn = new Pin();
            // For NPRE and DCTR customers the session's CustomerNameType picks the label. For
            // example, 2 selects NameDescription2, and any value outside 0 to 3 falls back to
            // Name.
            if (_viewModel.SelectedItem.CustomerType == "NPRE" || _viewModel.SelectedItem.CustomerType == "DCTR")
            {
                switch (Global.Default.Sesion.CustomerNameType)
                {
                    case 0:
                        pinn.Label = _viewModel.SelectedItem.NameDescription0;
                        break;
                    case 1:
                        pinn.Label = _viewModel.SelectedItem.NameDescription1;
                        break;
                    case 2:
                        pinn.Label = _viewModel.SelectedItem.NameDescription2;
                        break;
                    case 3:
                        pinn.Label = _viewModel.SelectedItem.NameDescription3;
                        break;
                    default:
                        pinn.Label = _viewModel.SelectedItem.Name;
                        break;
                }
            }
            else
            {
                pinn.Label = _viewModel.SelectedItem.Name;
            }

            // pinn only holds the chosen label. This pin carries the address, position and label,
            // and each call adds another one through map.AddPin.
            var pin = new Pin
            {
                Address = _viewModel.SelectedItem.LineAddress1,
                Type = PinType.Place,
                Position = new Position(latitude, longitude),
                Label = pinn.Label
            };
            pin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);
            map.AddPin(pin);


            // With a radius of 0.4, the map zooms to a 0.4 km span around the customer's
            // coordinates.
            double radius = 0.4;
            map.MoveToRegion(MapSpan.FromCenterAndRadius(
            new Position(latitude, longitude),
                radius > 0 ? Distance.FromKilometers(radius) : Distance.FromKilometers(100)
            ), false);
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // diff is the scroll offset past which the bottom section is in view. For example,
            // with content 2000, viewport 800 and BSeccion1 300, diff is 900. ScrollY 950 hides
            // MyImage, while ScrollY 500 shows it only if the view model is editable.
            var diff = Scroll_2.ContentSize.Height - (Scroll_2.Height + BSeccion1.Height);
            if (e.ScrollY > diff)//Arriba
            {
                MyImage.IsVisible = false;
            }
            else
            {
                MyImage.IsVisible = _viewModel.IsEditable;
            }
        }

        private void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
