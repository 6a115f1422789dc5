/*
 * Runs the first sign-in. ExecuteSaveCommand checks the input of the active mode: a service id
 * with a numeric territory, or an e-mail containing "@". It then requires a connection and asks
 * ApiService to validate the input. A result with a service and a nonzero territory becomes the
 * global session and the stored login info, and SyncService pulls that territory. Navigation moves
 * on to the login page only when all of this succeeds; any exception clears the session again and
 * shows the message, leaving the user on this page.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// First sign-in on the device: the corporate e-mail (or the service id and territory given by
    /// Support) is checked by the server, the first sync pulls the territory's data, and the login
    /// page follows.
    /// </summary>
    public class SignInViewModel : BaseViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private Command _saveCommand;

        public SignInViewModel(INavService navService, IAnalyticsService analyticsService, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
        }

        public override Task Init()
        {
            return Task.CompletedTask;
        }

        public string Email { get; set; }

        public string Service { get; set; }

        public string Territory { get; set; }

        /// <summary>
        /// True when the page shows the service id and territory instead of the e-mail.
        /// </summary>
        public bool ServiceMode { get; set; }

        /// <summary>
        /// Created on first read and reused, so the bound button keeps one command.
        /// </summary>
        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));

        private async Task ExecuteSaveCommand()
        {
            // A second tap while the sync runs is ignored; IsBusy is set only after every check
            // has passed.
            if (IsBusy)
                return;
            // Stays 0 in e-mail mode, so the request then carries territory 0 with a null service.
            int territory = 0;
            if (ServiceMode)
            {
                if (string.IsNullOrWhiteSpace(Service) || !int.TryParse(Territory, out territory))
                {
                    await Dialogs.AlertAsync("Ingresa el servicio y el territorio otorgados por Soporte", "Aviso");
                    return;
                }
            }
            else if (string.IsNullOrWhiteSpace(Email) || !Email.Contains("@"))
            {
                // The check only looks for "@": "a@" passes and is left to the server.
                await Dialogs.AlertAsync("Ingresa un correo electrónico válido", "Aviso");
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                await Dialogs.AlertAsync("Se necesita conexión a internet para la primera sincronización", "Aviso");
                return;
            }

            IsBusy = true;
            try
            {
                using (Dialogs.Loading("Sincronizando...", null, null, true, MaskType.Black))
                {
                    var request = new BeginSyncUserEntry
                    {
                        Email = ServiceMode ? null : Email.Trim(),
                        Service = ServiceMode ? Service.Trim() : null,
                        Territory = territory
                    };
                    var result = await new ApiService().ValidateInitSync(request);
                    // The answer counts only with both a service and a nonzero territory; a
                    // service "ABC" with territory 0 is treated as not found.
                    if (result == null || string.IsNullOrEmpty(result.Service) || result.Territory == 0)
                    {
                        await Dialogs.AlertAsync("No se encontró un usuario con la información proporcionada", "Aviso");
                        return;
                    }

                    // Set before the sync; if anything later throws, the catch puts it back to
                    // null.
                    Global.Default.Sesion = new SesionModel
                    {
                        Service = result.Service,
                        TerritoryID = result.Territory
                    };
                    var info = _defaultRepository.GetLoginInfoObject();
                    info.ServiceId = result.Service;
                    info.LastLoginDate = DateTime.Now;
                    _defaultRepository.SaveLoginInfoObject(info);

                    // The territory the server returned is synced, not the one typed.
                    await new SyncService().Sync(result.Territory);
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex);
                Global.Default.Sesion = null;
                await Dialogs.AlertAsync("No fue posible sincronizar: " + ex.Message, "Aviso");
                return;
            }
            finally
            {
                // Also runs on the not-found return, so the page is usable again.
                IsBusy = false;
            }

            // The login page replaces the sign-in page; from now on the app starts on it.
            await NavService.NavigateTo<LoginViewModel>();
            await NavService.RemoveLastView();
        }
    }
}
