/*
 * A popup where the user picks an origin and a destination date and then either inverts or
 * reschedules plans between them through the view model. Each action checks that the dates are in
 * order and that the destination does not pass the session's cycle end day, then calls the
 * matching save method on the view model. Alert texts are looked up from the app by message ID. On
 * success the popup is popped and the view model's HomeButton is awaited. The view model comes
 * from BindingContext, so it must be set before any button is pressed.
 */
using System;
using System.Drawing;
using Acr.UserDialogs;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Pickers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventReagendarDia : PopupPage
    {
        private readonly IEventRepository _eventRepository;
        
        /// <summary>
        /// Uses an `as` cast, so this is null when BindingContext holds another type; the handlers
        /// use it without a null check.
        /// </summary>
        private EventReagendarDiaViewModel _viewModel => BindingContext as EventReagendarDiaViewModel;

        /// <summary>
        /// Holds the text of the last alert. Each branch clears it, then fills it from the app's
        /// message lookup.
        /// </summary>
        public string Mensaje { get; set; }

        public EventReagendarDia()
        {
            InitializeComponent();
            // Both pickers use the app-wide date format, so the dates look the same as elsewhere.
            DateDestino.Format = Global.Default.DateFormat;
            DateOrigen.Format = Global.Default.DateFormat;
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            var userDialogs = UserDialogs.Instance;
            // The current time cut to whole minutes; it is used only in the toast text.
            var dtHoy =  new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,0);
            // Inverting needs the origin strictly before the destination, so equal dates fall to
            // the else branch.
            if (DateOrigen.Date < DateDestino.Date)
            {                
                // The cycle end date is stretched to 23:59:59, so any destination on the last day
                // passes. For example, an end date of the 31st accepts the 31st but rejects the
                // 1st. `.Value` requires CycleEndDate to be set.
                var endDay = Global.Default.Sesion.CycleEndDate.Value.Date.Add(new TimeSpan(23, 59, 59));
                if (DateDestino.Date > endDay)
                {
                    Mensaje = "";
                    var res = ((App)Application.Current).ObtenerMensaje("ID0364");
                    Mensaje = res;
                    await DisplayAlert("Invertir", Mensaje, "Cerrar");
                }
                else
                {
                    // The returned flag picks the closing alert. The toast below is shown
                    // whichever value comes back.
                    var full = _viewModel.SaveInvertirPlan(Convert.ToDateTime(DateOrigen.Date), Convert.ToDateTime(DateDestino.Date));

                    var toastConfig = new ToastConfig("");
                    // A Messagerule of 0 gives the "Visita" wording; any other value gives
                    // "Actividad".
                    if (_viewModel.Messagerule == 0)
                    {
                        toastConfig = new ToastConfig($"Visita Invertida para el {dtHoy.ToString("dd/MMM/yyy")} a las {dtHoy.ToString("HH:mm")}");
                    }
                    else
                    {
                        toastConfig = new ToastConfig($"Actividad Invertida para el {dtHoy.ToString("dd/MMM/yyy")} a las {dtHoy.ToString("HH:mm")}");
                    }
                    
                    toastConfig.SetPosition(ToastPosition.Bottom);
                    toastConfig.SetDuration(Constants.ToastDuration);
                    toastConfig.SetBackgroundColor(System.Drawing.Color.FromArgb(12, 131, 193));
                    userDialogs.Toast(toastConfig);
                    
                    // When true, the popup closes and the app goes home. When false, the popup
                    // stays open so the dates can be changed.
                    if (full)
                    {
                        Mensaje = "";
                        var res = ((App)Application.Current).ObtenerMensaje("ID0365");
                        Mensaje = res;
                        await DisplayAlert("Invertir", Mensaje, "Cerrar");
                        // The pop is started without awaiting it, and HomeButton is then awaited.
                        cerrarpop();
                        await _viewModel.HomeButton();
                    }
                    else
                    {                    
                        Mensaje = "";
                        var res = ((App)Application.Current).ObtenerMensaje("ID0366");
                        Mensaje = res;
                        await DisplayAlert("Invertir", Mensaje, "Cerrar");
                    }
                }
            }
            else
            {
                Mensaje = "";
                var res = ((App)Application.Current).ObtenerMensaje("ID0367");
                Mensaje = res;
                await DisplayAlert("Invertir", Mensaje, "Cerrar");
            }
        }

        /// <summary>
        /// An async void helper, so the handlers can start the pop with a plain call.
        /// </summary>
        private async void cerrarpop()
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Closes the popup without saving anything.
        /// </summary>
        private async void Button_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            // Rescheduling also accepts the same date for origin and destination, unlike
            // inverting.
            if (DateOrigen.Date <= DateDestino.Date)
            {
                var endDay = Global.Default.Sesion.CycleEndDate.Value.Date.Add(new TimeSpan(23, 59, 59));
                if (DateDestino.Date > endDay)
                {
                    Mensaje = "";
                    var res = ((App)Application.Current).ObtenerMensaje("ID0368");
                    Mensaje = res;
                    await DisplayAlert("Invertir", Mensaje, "Cerrar");
                }
                else
                {
                    // A true result closes the popup and goes home. A false result shows a message
                    // and keeps the popup open.
                    var destino = _viewModel.SaveReagendarPlan(Convert.ToDateTime(DateOrigen.Date), Convert.ToDateTime(DateDestino.Date));
                    if (destino)
                    {
                        Mensaje = "";
                        var res = ((App)Application.Current).ObtenerMensaje("ID0369");
                        Mensaje = res;
                        await DisplayAlert("Reagendar", Mensaje, "Cerrar");
                        cerrarpop();
                        await _viewModel.HomeButton();   
                    }
                    else
                    {
                        Mensaje = "";
                        var res = ((App)Application.Current).ObtenerMensaje("ID0370");
                        Mensaje = res;
                        await DisplayAlert("Reagendar", Mensaje, "Cerrar");
                    }
                }
            }
            else
            {
                Mensaje = "";
                var res = ((App)Application.Current).ObtenerMensaje("ID0371");
                Mensaje = res;
                await DisplayAlert("Reagendar", Mensaje, "Cerrar");
            }
            
        }
    }
}
