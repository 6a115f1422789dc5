/*
 * Shows customers as green map pins around the device's last known location, with a segmented
 * control that picks a search radius. The constructor builds a custom title bar, the control and
 * the map, then runs FilterLocations followed by DrawPins. The selection handler repeats that pair
 * after setting DistanceInt. FilterLocations reads Global.Default.GeoData, stores a renumbered
 * copy in CustomerGeolocations and shows a toast with the count. DrawPins rebuilds the pins from
 * that property, so it must run after filtering, and a radius of zero turns filtering off.
 */
using Acr.UserDialogs;
using FFImageLoading.Forms;
using Geolocation;
using DrameVik.Controls;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Services;
using DrameVik.ViewModels;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Bindings;

namespace DrameVik.Views
{
    /// <summary>
    /// Map + segmented control view model based.
    /// </summary>
    public class LocationsPage : BaseContentPage
    {
        /// <summary>
        /// Evaluated on every access, so it follows BindingContext changes and yields null when the
        /// context is any other type.
        /// </summary>
        private LocationsViewModel _viewModel => BindingContext as LocationsViewModel;

        /// <summary>
        /// Radius in kilometres read by FilterLocations; zero or less means every customer is
        /// shown. It starts at 0.5 to match segment index 0.
        /// </summary>
        public double DistanceInt { get; set; } = 0.5;

        IUserDialogs instance = UserDialogs.Instance;

        CustomGalvorioMap map;

        SfSegmentedControl segmentedControl;

        GeoData _geolocations;

        /// <summary>
        /// Get/Set client's geolocations.
        /// </summary>
        public GeoData CustomerGeolocations
        {
            get
            {
                return _geolocations;
            }
            set
            {
                // PropertyChanged fires only when a different instance is assigned;
                // FilterLocations always assigns a new GeoData, so every filter run notifies.
                if (_geolocations != value)
                {
                    _geolocations = value;
                    OnPropertyChanged(nameof(CustomerGeolocations));
                }
            }
        }

        List<string> Seglist = new List<string>() { "0.5 km", "2 km", "5 km", "10 km", "20 km", "Todos" };

        public LocationsPage()
        {

            (Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];

            NavigationPage.SetHasBackButton(this, false);

            Grid boxGrid = new Grid();
            //Titulo
            boxGrid.VerticalOptions = LayoutOptions.Center;
            // Three equal star columns: the back image goes in column 0 and the title in column 1,
            // with column 2 left empty.
            boxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });
            boxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });
            boxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });

            StackLayout titleView = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
            };

            CachedImage back = new CachedImage
            {
                Source = "back.png",
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 25
            };

            TapGestureRecognizer btnComm = new TapGestureRecognizer();
            back.GestureRecognizers.Add(btnComm);
            btnComm.Tapped += Comm_Tapped;

            Label textTitle = new Label
            {
                Text = "Ubicaciones",
                FontAttributes = FontAttributes.Bold,
                FontSize = KangarooTitleFontSize,
                TextColor = KangarooTitle,
                VerticalTextAlignment = TextAlignment.Center,
            };

            boxGrid.Children.Add(back, 0, 0);
            boxGrid.Children.Add(textTitle, 1, 0);

            titleView.Children.Add(boxGrid);

            NavigationPage.SetTitleView(this, titleView);

            map = new CustomGalvorioMap
            {
                IsShowingUser = true,
                HeightRequest = 200,
                WidthRequest = 960,
                Margin = new Thickness(-20, 0, -20, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            // Filtering must come first because DrawPins reads the CustomerGeolocations that
            // FilterLocations sets; with the initial 0.5 this shows customers within 0.5 km.
            FilterLocations();
            DrawPins();

            try
            {
                var myAddress = App.LastKnowLocation;
                // Only a non-null location with positive latitude moves the camera, so a zero or
                // southern latitude leaves the map at its default region; any exception here is
                // swallowed.
                if (myAddress != null && myAddress.Latitude > 0)
                {
                    map.MoveToRegion(
                        MapSpan.FromCenterAndRadius(
                        new Position(myAddress.Latitude, myAddress.Longitude),
                        Distance.FromKilometers(0.5)), false);
                }
            }
            catch { }

            segmentedControl = new SfSegmentedControl
            {
                Margin = new Thickness(10, 0, 10, 0),
            };
            segmentedControl.SelectionTextColor = Color.White;
            segmentedControl.HeightRequest = 80;
            segmentedControl.Color = Color.Transparent;
            segmentedControl.BorderColor = Color.FromHex("#929292");
            segmentedControl.FontColor = Color.FromHex("#929292");
            // Index 0 is the "0.5 km" segment, matching the initial DistanceInt so the control and
            // the first filter agree.
            segmentedControl.SelectedIndex = 0;
            segmentedControl.BackgroundColor = Color.Transparent;
            segmentedControl.VisibleSegmentsCount = 6;
            segmentedControl.DisplayMode = SegmentDisplayMode.Text;
            segmentedControl.ItemsSource = Seglist;
            segmentedControl.SelectionChanged += SegmentedControl_SelectionChanged;

            StackLayout stackCapture = new StackLayout
            {
                Spacing = 1,
                Orientation = StackOrientation.Vertical
            };
            stackCapture.Children.Add(segmentedControl);
            stackCapture.Children.Add(map);

            Content = stackCapture;

        }

        private void Comm_Tapped(object sender, EventArgs e)
        {
            _viewModel.BACK();
        }

        private async void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {

            // An index of -1 means nothing is selected and the event is ignored.
            if (e.Index > -1)
            {
                var myAddress = App.LastKnowLocation;
                // Without a usable location nothing changes, not even DistanceInt.
                if (myAddress != null && myAddress.Latitude > 0)
                {

                    var sel = Seglist[e.Index];
                    var indx = sel.IndexOf("km");
                    double distInt = 0;
                    if (indx > -1)
                    {
                        sel = sel.Substring(0, indx);
                        distInt = Convert.ToDouble(sel, CultureInfo.InvariantCulture);
                    }

                    DistanceInt = distInt;

                    FilterLocations();
                    DrawPins();

                    await System.Threading.Tasks.Task.Delay(1000);
                    map.MoveToRegion(
                        MapSpan.FromCenterAndRadius(
                        new Position(myAddress.Latitude, myAddress.Longitude),
                        distInt > 0 ? Distance.FromKilometers(distInt) : Distance.FromKilometers(100)), false);
                }
            }
        }

        /// <summary>
        /// Subscribed in OnAppearing; a change named "GeoData" reaches this check but nothing is
        /// done for it.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "GeoData")
            {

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

        /// <summary>
        /// Two-stage filter: CoordinateBoundaries gives a latitude/longitude box around the user
        /// that cheaply drops far items, then each remaining item's stored Distance must be at most
        /// DistanceInt. Distance is read from the items, not computed here.
        /// </summary>
        private void FilterLocations()
        {
            List<DrameVik.Models.CustomerGeolocation> dist = new List<DrameVik.Models.CustomerGeolocation>();
            ObservableCollection<CustomerGeolocation> geodist = new ObservableCollection<CustomerGeolocation>();

            if (DistanceInt > 0)
            {
                var myAddress = App.LastKnowLocation;

                // With no location the list stays empty and the toast reports zero.
                if (myAddress != null)
                {
                    CoordinateBoundaries boundaries = new CoordinateBoundaries(myAddress.Latitude, myAddress.Longitude, DistanceInt, DistanceUnit.Kilometers);

                    double minLatitude = boundaries.MinLatitude;
                    double maxLatitude = boundaries.MaxLatitude;
                    double minLongitude = boundaries.MinLongitude;
                    double maxLongitude = boundaries.MaxLongitude;

                    dist = Global.Default.GeoData.Items
                        .Where(x => x.Latitude >= minLatitude && x.Latitude <= maxLatitude)
                        .Where(x => x.Longitude >= minLongitude && x.Longitude <= maxLongitude)
                        .ToList().Where(x => x.Distance <= DistanceInt).ToList();
                }

            }
            else
            {
                dist = Global.Default.GeoData.Items.ToList();
            }

            // Ids are renumbered from 1 in filtered order, so a customer's Id can change whenever
            // the radius changes.
            var contx = 1;

            foreach (var item in dist)
            {
                // Builds new objects holding only these fields rather than reusing the global
                // items.
                geodist.Add(new CustomerGeolocation
                {
                    Name1 = item.Name1,
                    Name2 = item.Name2,
                    Name3 = item.Name3,
                    Name4 = item.Name4,
                    Latitude = item.Latitude,
                    Longitude = item.Longitude,
                    Category = item.Category,
                    PromotionSpecialtyDescription = item.PromotionSpecialtyDescription,
                    Id = contx.ToString(),
                    Distance = item.Distance
                });

                contx++;
            }

            CustomerGeolocations = new GeoData { Items = geodist };

            string msg = "";
            if (DistanceInt > 0)
            {
                // For example, a 2 km radius with seven matches reads "Clientes encontrados a 2 km
                // : 7".
                msg = $"Clientes encontrados a {DistanceInt} km : {geodist.Count}";
            }
            else
            {
                msg = "Clientes encontrados: " + geodist.Count;
            }
            
            ToastConfig toastConfig = new ToastConfig(msg);

            toastConfig.SetPosition(ToastPosition.Bottom);
            toastConfig.SetDuration(Constants.ToastDuration);
            toastConfig.SetBackgroundColor(System.Drawing.Color.FromArgb(12, 131, 193));

            UserDialogs.Instance.Toast(toastConfig);
        }

        private void DrawPins()
        {
            if (CustomerGeolocations != null)
            {
                // Clearing first makes each call replace the previous pin set instead of adding to
                // it.
                map.Pins.Clear();
                foreach (var itemmap in CustomerGeolocations.Items)
                {
                    Pin pin = new Pin
                    {
                        Address = itemmap.OtherInfo,
                        Type = PinType.Place,
                        Position = new Position((double)itemmap.Latitude, (double)itemmap.Longitude),
                        Label = (itemmap.Name),
                    };

                    // Every pin gets the same green marker whatever its Category.
                    pin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);

                    map.AddPin(pin);
                }

            }
        }
    }
}
