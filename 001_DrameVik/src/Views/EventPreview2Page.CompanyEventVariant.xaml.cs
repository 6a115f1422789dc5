/*
 * When the page first appears, it turns the bound event data into the event model the page shows.
 * It then puts the company name and a status label in front of the title and checks that the
 * device can be located. The constructor hides the first section and validates the Syncfusion
 * license. OnAppearing runs the load once, guarded by isPageLoaded, and also resets task storage
 * through TasksManager. GetCompany_Client ends by rebinding the page to the converted model. The
 * template builders create item, header and footer views in code, with colours resolved through
 * GetResourceColor.
 */
using DrameVik.Classes;
using DrameVik.Classes.Elements;
using DrameVik.Controllers;
using DrameVik.Controllers.EManager;
using DrameVik.DB;
using DrameVik.Models.EventDM;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Realms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static DrameVik.ViewModels.EventViewModel;

namespace DrameVik.Views
{
    public partial class EventPreview2Page : ContentPage
    {


        #region Global Variables
        int reachTimeFactor = 5;
        public string companyName = "";

        #region Variables del Eaddin

        /// <summary>
        /// Set on the first OnAppearing so that the one-time load does not run again each time the
        /// page reappears.
        /// </summary>
        public bool isPageLoaded = false;
        private UserDM AttendantUser = null;
        private OpportunityDM selectedOpportunityItem = null;
        EActionDM theEActionDM = new EActionDM();
        /// <summary>
        /// Holds the converted event model. GetCompany_Client fills it and then makes it the page's
        /// BindingContext.
        /// </summary>
        EventDM EVENTO = new EventDM();
        string Sorigen = "";

        #endregion



        #endregion

        public EventPreview2Page()
        {
            InitializeComponent();
            BSeccion1.IsVisible = false;
            On<Xamarin.Forms.PlatformConfiguration.Android>()
                    .SetMinimumHeightRequest(element: this, height: "10");
            // The license check runs on the main thread without blocking the constructor. If the
            // first check fails, it is retried once after 1500 ms.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var check = Syncfusion.Licensing.SyncfusionLicenseProvider.ValidateLicense(Syncfusion.Licensing.Platform.Android);

                if (!check)
                {
                    await Task.Delay(1500);
                    var checkX = Syncfusion.Licensing.SyncfusionLicenseProvider.ValidateLicense(Syncfusion.Licensing.Platform.Android);
                }
            });


        }

        protected override void OnAppearing()
        {

            if (isPageLoaded == false)
            {
                isPageLoaded = true;
                GetCompany_Client();
                // The stored tasks are cleared first and CreateSTIDb runs after that, once per
                // page instance.
                TasksManager.Instance.clearTasksFromDb();
                TasksManager.Instance.CreateSTIDb();

                popupLayout.IsOpen = false;
            }

        }


        private void GetCompany_Client()
        {
            List<CompanyWithAdressInfo> companyId = null;

            // If no user id is stored, the empty default makes Convert.ToInt32 throw a
            // FormatException, so a stored numeric id is a precondition of loading the page.
            string UserId = Settings.GetValueOrDefault(GeneralKeys.UserId, string.Empty);
            AttendantUser = DBCatalogs.GetUser(Convert.ToInt32(UserId));

            if (this.BindingContext != null && !String.IsNullOrEmpty(this.BindingContext.ToString()))
            {
                // The BindingContext must be an EventDP here; any other non-null type makes this
                // cast throw InvalidCastException.
                EventDP eventoComplete = (EventDP)this.BindingContext;

                EVENTO = DBEvents.convertFromDPToDM2(eventoComplete);

                // For unconfirmed events, CitaDesde decides which flag is set: NoConfirmadoDesde
                // when it is true, otherwise NoConfirmado.
                if (EVENTO.EventType == EventType.Enum.NoConfirmada)
                {
                    if (EVENTO.CitaDesde == true)
                    {
                        EVENTO.NoConfirmadoDesde = true;
                    }
                    else
                    {
                        EVENTO.NoConfirmado = true;
                    }



                }

                // When IdCompany is null, companyId stays null. The loop below is then skipped, so
                // the title gets no company prefix and no location check starts.
                if (EVENTO.IdCompany != null)
                {
                    companyId = DBCompanies.GetCompanyDPById(EVENTO.IdCompany);
                }

                // Each company returned adds its name in front of the title. For example, entries
                // "A" then "B" on title "Visita" give "B :A :Visita", and GetAdress is called once
                // per entry.
                for (int i = 0; companyId != null && i < companyId.Count; i++)
                {
                    EVENTO.EventTitle = companyId[i].CompanyName + " :" + EVENTO.EventTitle;
                    // Programada and Realizada both get the "(Realizada) " label, and any other
                    // type leaves Titulo_Est unchanged. For example, company "Acme", title "Demo"
                    // and type Cancelada give EventTitle "Acme :Demo" and Titulo_Est "(Cancelada)
                    // Acme :Demo".
                    if (EVENTO.EventType == EventType.Enum.Programada || EVENTO.EventType == EventType.Enum.Realizada)
                    {
                        EVENTO.Titulo_Est = "(Realizada) " + EVENTO.EventTitle;
                    }
                    else if (EVENTO.EventType == EventType.Enum.NoConfirmada)
                    {
                        EVENTO.Titulo_Est = "(No confirmada) " + EVENTO.EventTitle;
                    }
                    else if (EVENTO.EventType == EventType.Enum.PorTerminar)
                    {
                        EVENTO.Titulo_Est = "(Por Terminar) " + EVENTO.EventTitle;
                    }
                    else if (EVENTO.EventType == EventType.Enum.Cancelada)
                    {
                        EVENTO.Titulo_Est = "(Cancelada) " + EVENTO.EventTitle;
                    }

                    // GetAdress is async void and not awaited, so the location lookup continues
                    // after GetCompany_Client returns. Its alert can appear after the page has
                    // been rebound.
                    GetAdress(EVENTO.EventLocation);
                }

               

                // Replaces the EventDP context with the EventDM model, so the page's bindings
                // resolve against EventDM properties from here on.
                this.BindingContext = EVENTO;

            }

            

        }

        /// <summary>
        /// Starts LoadStartAddress without awaiting it, so the caller never sees its result or its
        /// exceptions.
        /// </summary>
        public async void GetAdress(string id)
        {
            this.LoadStartAddress();

        }
        public async void LoadStartAddress()
        {
            try
            {
                var locatorG = CrossGeolocator.Current;
                // The position request asks for an accuracy of 20 and gives up after 20 seconds.
                locatorG.DesiredAccuracy = 20;
                var location = await locatorG.GetPositionAsync(TimeSpan.FromSeconds(20));

                // Reverse-geocodes the position. A null or empty placemark list leaves placemark
                // null, which leads to the GPS alert and an early return.
                var place = await Geocoding.GetPlacemarksAsync(location.Latitude, location.Longitude);

                var placemark = place?.FirstOrDefault();

                if (placemark != null)
                {

                }

                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "No se puede detectar la ubicacion, Por favor verifica que tu GPS este encendido" + "", "OK");
                    return;
                }

            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Unsupported hardware, disabled location services, a missing permission and any
                // other exception all show the same GPS alert; none of them is rethrown.
                await Application.Current.MainPage.DisplayAlert("Error", "No se puede detectar la ubicacion, Por favor verifica que tu GPS este encendido" + "", "OK");
            }
            catch (FeatureNotEnabledException fneEx)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "No se puede detectar la ubicacion, Por favor verifica que tu GPS este encendido" + "", "OK");
            }
            catch (PermissionException pEx)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "No se puede detectar la ubicacion, Por favor verifica que tu GPS este encendido" + "", "OK");
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "No se puede detectar la ubicacion, Por favor verifica que tu GPS este encendido" + "", "OK");
            }



        }

        #region Templates

        /// <summary>
        /// Each item shows a 35x35 image whose source is bound to the item's Description. The image
        /// sits in a white border with corner radius 25, placed at row 0, column 0 of its parent
        /// grid.
        /// </summary>
        private DataTemplate GetMediaTemplate()
        {
            return new DataTemplate(() =>
            {
                var mediaImage = new CachedImage
                {
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 35,
                    HeightRequest = 35,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit
                };
                mediaImage.SetBinding(CachedImage.SourceProperty, "Description");

                var mediaBorder = new SfBorder
                {
                    BorderColor = Color.Transparent,
                    CornerRadius = new Thickness(25),
                    BackgroundColor = Color.White,
                    BorderWidth = 1,
                    Content = mediaImage
                };
                Grid.SetColumn(mediaBorder, 0);
                Grid.SetRow(mediaBorder, 0);

                return mediaBorder;
            });
        }

        /// <summary>
        /// Each item shows its Field value as a vertically centred label inside a grid padded by 10
        /// on every side.
        /// </summary>
        private DataTemplate GetFieldTemplate()
        {
            return new DataTemplate(() =>
            {
                var fieldLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                fieldLabel.SetBinding(Label.TextProperty, "Field");

                var fieldGrid = new Grid
                {
                    Padding = new Thickness(10)
                };
                fieldGrid.Children.Add(fieldLabel);

                return fieldGrid;
            });
        }

        /// <summary>
        /// A fixed, bold, centred header label with no bindings.
        /// </summary>
        private DataTemplate GetVirtualVisitHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                return new Label
                {
                    Text = "Kangaroo Visita Virtual",
                    Margin = new Thickness(10, 5, 0, 5),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold
                };
            });
        }

        /// <summary>
        /// The footer grid has three rows: an empty 50-unit first row, then the resend and launch
        /// buttons at 45 units each.
        /// </summary>
        private DataTemplate GetVirtualVisitFooterTemplate()
        {
            return new DataTemplate(() =>
            {
                var footerGrid = new Grid
                {
                    RowSpacing = 15,
                    VerticalOptions = LayoutOptions.Center
                };
                footerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                footerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
                footerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });

                var resendButton = new SfButton
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Text = "Reenviar Invitación",
                    CornerRadius = new Thickness(7),
                    BackgroundColor = GetResourceColor("KangarooGray")
                };
                // The button commands bind to ResendCommand and LaunchCommand on whatever
                // BindingContext the footer receives.
                resendButton.SetBinding(SfButton.CommandProperty, "ResendCommand");
                Grid.SetRow(resendButton, 1);
                footerGrid.Children.Add(resendButton);

                var launchButton = new SfButton
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Text = "Empezar Llamada",
                    CornerRadius = new Thickness(7),
                    BackgroundColor = GetResourceColor("KangarooBaseColor2")
                };
                launchButton.SetBinding(SfButton.CommandProperty, "LaunchCommand");
                Grid.SetRow(launchButton, 2);
                footerGrid.Children.Add(launchButton);

                return footerGrid;
            });
        }

        /// <summary>
        /// Looks up the colour in the page's own resources first, then in the application
        /// resources. A key missing from both makes the application indexer throw, and a non-Color
        /// value makes the cast throw InvalidCastException.
        /// </summary>
        private Color GetResourceColor(string key)
        {
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
            {
                return (Color)value;
            }
            return (Color)Application.Current.Resources[key];
        }

        #endregion
    }
}
