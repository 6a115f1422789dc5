/*
 * Shows the details of one customer. The constructor sets up a loading dialog, the customer image
 * and a map with a "Ver Ubicación" button. The page then waits for the view model to report
 * `IsLoaded` as true. At that point it builds one titled section per matching CRM config entry,
 * adds a statistics view and hides the loading dialog. The map shows a pin for the selected
 * customer when the `Longitude` property changes or the button is pressed. Scroll handlers switch
 * between two arrow images, and `VapCommand` asks the user whether to report or schedule,
 * depending on the view model's cycle flag.
 */
using Acr.UserDialogs;
using DrameVik.Controls;
using DrameVik.ViewModels;
using DrameVik.Views.Templates;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Syncfusion.XForms.Border;
using System;
using System.ComponentModel;
using System.Linq;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace DrameVik.Views
{
    public partial class CustomerDetailPage : ContentPage
    {
        /// <summary>
        /// Holds the text of the last dialog shown by `VapCommand`; it is reset and then
        /// overwritten on every call.
        /// </summary>
        public string Mensaje;

        private CustomGalvorioMap map;

        /// <summary>
        /// Is null when the binding context is not a `CustomerDetailViewModel`; most handlers below
        /// use it without a null check, so they assume the page was bound to one.
        /// </summary>
        private CustomerDetailViewModel _viewModel => BindingContext as CustomerDetailViewModel;


        public CustomerDetailPage()
        {
            (Xamarin.Forms.Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);

            InitializeComponent();

            // The loading dialog stays up until `OnViewModelPropertyChanged` sees `IsLoaded`
            // become true; that handler is the only place here that hides it.
            UserDialogs.Instance.ShowLoading("Cargando", MaskType.Black);

            var crmUrl = String.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);
            // The image address is the formatted CRM base URL followed by the customer image name
            // and a ".png" suffix.
            theImage.Source = crmUrl + Global.Default.Custimg + ".png";


            map = new CustomGalvorioMap
            {
                IsShowingUser = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            stkMap.Children.Add(map);

            // Starts centred on position (0, 0) with a one-mile radius, because the customer
            // position is unknown until `UpdateMap` runs.
            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(0.0, 0.0), Distance.FromMiles(1.0)));

            var thebuttom = new SfButton() { Text = "Ver Ubicación" };
            thebuttom.Clicked += Button_Clicked;
            stkMap.Children.Add(thebuttom);

        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Draws the location only when a latitude is present and greater than zero; any other
            // value, including zero, shows the "no geolocation" alert instead.
            if (_viewModel.SelectedItem.Latitude != null && _viewModel.SelectedItem.Latitude.Value > 0.0)
            {
                UpdateMap();
            }
            else
            {
                await UserDialogs.Instance.AlertAsync("El cliente no tiene una geolocalización registrada");
            }


        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                // The subscription is made here rather than in the constructor because the binding
                // context may not be set yet while the page is being constructed.
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Closes only the topmost popup, if one is open. The call is not awaited, and any
                // exception is swallowed so that leaving the page cannot fail here.
                if (PopupNavigation.PopupStack.Count > 0)
                    PopupNavigation.PopAsync(true);
            }
            catch
            {

            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "Longitude")
            {
                UpdateMap();
            }
            else if (args.PropertyName == "IsLoaded")
            {

                // `.Value` is read without a `HasValue` check, so this branch expects `IsLoaded`
                // to be non-null whenever its change is raised.
                if (_viewModel.IsLoaded.Value == true)
                {
                    if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                    {
                        // Keeps only visible section entries for the customer-detail section whose
                        // customer type matches the selected customer or is "ALL", in ascending
                        // `Sort` order. Each entry adds three children in a row: a title, its
                        // content and a separator.
                        foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_SECTION && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                        {
                            var control = GetControlForTitle(item);
                            if (control != null)
                            {
                                stckInfo.Children.Add(control);
                                stckInfo.Children.Add(GetContentView(item));
                                stckInfo.Children.Add(GetSeparator());
                            }
                        }
                    }

                    // The statistics view is added after all CRM sections, so it always comes last
                    // in `StkSec`.
                    var statistics = new DrameVik.Views.Templates.EventStaticsRxPage(_viewModel)
                    {
                        BindingContext = _viewModel,
                    };

                    StkSec.Children.Add(statistics);

                    EditImage.IsVisible = _viewModel.EnableCustomerEdit;

                    UserDialogs.Instance.HideLoading();

                }

            }
        }
        private void UpdateMap()
        {
            // Both coordinates must be present; a missing longitude alone is enough to leave the
            // map unchanged.
            if (_viewModel.SelectedItem.Latitude == null || _viewModel.SelectedItem.Longitude == null)
                return;

            var lat = _viewModel.SelectedItem.Latitude.Value;
            var lon = _viewModel.SelectedItem.Longitude.Value;

            // Clearing first means the map shows just one customer pin, even after repeated
            // updates.
            map.Pins.Clear();

            // This pin is used only to hold the chosen label text, which is copied into the real
            // pin below.
            var pinlabel = new Pin();

            // For NPRE and DCTR customers, the session's `CustomerNameType` (0 to 3) chooses which
            // name description labels the pin. Any other value falls back to `Name`, as does every
            // other customer type.
            if (_viewModel.SelectedItem.CustomerType == "NPRE" || _viewModel.SelectedItem.CustomerType == "DCTR")
            {
                switch (Global.Default.Sesion.CustomerNameType)
                {
                    case 0:
                        pinlabel.Label = _viewModel.SelectedItem.NameDescription0;
                        break;
                    case 1:
                        pinlabel.Label = _viewModel.SelectedItem.NameDescription1;
                        break;
                    case 2:
                        pinlabel.Label = _viewModel.SelectedItem.NameDescription2;
                        break;
                    case 3:
                        pinlabel.Label = _viewModel.SelectedItem.NameDescription3;
                        break;

                    default:
                        pinlabel.Label = _viewModel.SelectedItem.Name;
                        break;
                }
            }
            else
            {
                pinlabel.Label = _viewModel.SelectedItem.Name;
            }

            var pin = new Pin
            {
                Address = _viewModel.SelectedItem.LineAddress1,
                Type = PinType.Place,
                Position = new Position(lat, lon),
                Label = pinlabel.Label
            };

            pin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);

            map.AddPin(pin);
            // `recorrido` is fixed at 0.5, so the condition below is always true and the map zooms
            // to a 0.5 km radius around the customer.
            var recorrido = 0.5;

            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(_viewModel.SelectedItem.Latitude.Value, _viewModel.SelectedItem.Longitude.Value),
            (recorrido > 0) ? Distance.FromKilometers(recorrido) : Distance.FromKilometers(100)));
        }

        private View GetControlForTitle(DrameVik.Models.CrmConfigModel model)
        {
            // The 5-unit bottom margin separates the title from the content view that follows it
            // in `stckInfo`.
            var control = new Label() { Text = model.Label, Margin = new Thickness(0, 0, 0, 5) };

            control.SetDynamicResource(Label.StyleProperty, "LabelCustomerTitle");

            return control;
        }

        private View GetSeparator()
        {
            var separator = new BoxView() { Margin = new Thickness(0, 8, 0, 0), HeightRequest = 1, HorizontalOptions = LayoutOptions.FillAndExpand };

            // Uses a dynamic resource, so the separator colour follows any later change to the
            // "KangarooSeparator" resource.
            separator.SetDynamicResource(BoxView.BackgroundColorProperty, "KangarooSeparator");

            return separator;
        }

        private View GetContentView(DrameVik.Models.CrmConfigModel model)
        {
            // Returned when no field matches. The caller still adds the title and separator, so an
            // unknown field yields a titled section with empty content.
            var stackLayout = new StackLayout();

            if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                // The binding path is resolved against the inherited binding context, which is the
                // page's view model, so the repeater follows changes to `GeneralSection`.
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.GeneralSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DIRECCIONES)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralAddressCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.AddressSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_PARAMETROS)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.ParameterSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.RCSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_TELEFONOS)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralPhoneCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.PhoneSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_PLAN)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.PlanSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_HORARIOS)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.ScheduleSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAGS)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.FlagSection));
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DIRPRINCIPAL)
            {
                // Unlike the other sections, this view receives the config entry itself and gets
                // the view model set explicitly as its binding context.
                var view = new CustomerAddressData(model)
                {
                    BindingContext = _viewModel
                };
                return view;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_NOTES)
            {
                var view = new RepeaterView()
                {
                    ItemTemplate = new DataTemplate(typeof(CustomerGralCell))
                };
                view.SetBinding(RepeaterView.ItemsSourceProperty, nameof(CustomerDetailViewModel.NoteSection));
                return view;
            }
            return stackLayout;
        }

        #region UpDownArrow
        /// <summary>
        /// Scrolls to the last possible offset. For example, with a content height of 1500 and a
        /// view height of 600, it scrolls to 900.
        /// </summary>
        public void DownScroll(object sender, EventArgs e)
        {
            double f = Scroll_1.ContentSize.Height - Scroll_1.Height;
            MyImage.IsVisible = false;
            Scroll_1.ScrollToAsync(0, f, true);
        }
        public void UpScroll(object sender, EventArgs e)
        {
            MyImage.IsVisible = false;
            Scroll_1.ScrollToAsync(0, 0, true);
        }
        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // The threshold also subtracts `BSeccion`'s height. With content 1500, view 600 and
            // `BSeccion` 100 it is 800, so a `ScrollY` of 850 hides `MyImage` and shows
            // `MyImage2`, while 700 does the reverse.
            var value = Scroll_1.ContentSize.Height - (Scroll_1.Height + BSeccion.Height);
            if (e.ScrollY > value)
            {
                MyImage.IsVisible = false;
                MyImage2.IsVisible = true;
            }
            else
            {
                MyImage.IsVisible = true;
                MyImage2.IsVisible = false;
            }
        }
        #endregion

        private void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            var obj = (SfListView)sender;

            // Clearing the selection right away keeps the list from holding a selected item.
            obj.SelectedItem = null;
        }

        private async void VapCommand(object sender, EventArgs arg)
        {
            if (_viewModel.ThereIsACycle == false)
            {
                Mensaje = "";
                // Message "ID0298" is shown when the view model reports no cycle; there is nothing
                // to choose in this case.
                var idioma1 = (App.Current as App).ObtenerMensaje("ID0298");
                Mensaje = idioma1;
                await UserDialogs.Instance.AlertAsync(Mensaje, "Aviso");
            }
            else
            {
                Mensaje = "";
                var idioma3 = (App.Current as App).ObtenerMensaje("ID0299");
                Mensaje = idioma3;
                // `ConfirmAsync` returns true for the "Reportar" button and false for "Agendar",
                // so true runs the report command and false opens the schedule.
                var resultado = await UserDialogs.Instance.ConfirmAsync(Mensaje, "Aviso", "Reportar", "Agendar");

                if (resultado)
                {
                    _viewModel.ExecuteVapCommand();
                }
                else
                {
                    _viewModel.GoToVapSchedule();
                }

            }
        }

		/// <summary>
		/// Only defers to the base class; the view model is re-read through `_viewModel` on each
		/// access, so nothing is cached here.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
            base.OnBindingContextChanged();

            
		}
	}
}
