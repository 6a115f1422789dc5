/*
 * Requests, through SyncService, that the server e-mail the user's access data, and greets the
 * stored employee by name. Init reads the employee of the current session, and SaveCommand checks
 * connectivity, makes sure a session exists so the service id is known, runs the request behind a
 * loading dialog and returns to the previous page on success. Whatever session existed before the
 * request is put back afterwards.
 */
using System;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Asks the server to e-mail the stored user's access data.
    /// </summary>
    public class PasswordRecoveryViewModel : BaseViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private Command _saveCommand;
        private Command _closeCommand;

        public PasswordRecoveryViewModel(INavService navService, IAnalyticsService analyticsService, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
        }

        public string Name { get; set; }

        public override Task Init()
        {
            // Without a session the employee id is 0; if the repository returns no employee, the
            // greeting is left empty.
            int employeeId = Global.Default.Sesion == null ? 0 : Global.Default.Sesion.EmployeeID;
            EmployeeModel employee = _defaultRepository.GetEmployeeObject(employeeId);
            Name = employee == null ? "" : "Hola " + employee.Name1.ToSafeString();
            OnPropertyChanged(nameof(Name));
            return Task.CompletedTask;
        }

        public Command CloseCommand => _closeCommand
            ?? (_closeCommand = new Command(async () => await NavService.GoBack()));

        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));

        private async Task ExecuteSaveCommand()
        {
            // Guards against a second tap while a request runs; the connectivity check comes
            // before IsBusy is set, so an offline tap leaves the page usable.
            if (IsBusy)
                return;
            if (!CrossConnectivity.Current.IsConnected)
            {
                await Dialogs.AlertAsync("Se necesita conexión a internet para recuperar la contraseña", "Aviso");
                return;
            }
            IsBusy = true;
            // Before login there is no session: the service comes from the stored login info.
            var session = Global.Default.Sesion;
            if (session == null)
                Global.Default.Sesion = new SesionModel { Service = _defaultRepository.GetLoginInfoObject().ServiceId };
            try
            {
                Dialogs.ShowLoading("Enviando...");
                await new SyncService().RecoverUserPassword();
                Dialogs.HideLoading();
                await Dialogs.AlertAsync("Se envió un correo con tus datos de acceso", "Información");
                await NavService.GoBack();
            }
            catch (Exception ex)
            {
                Dialogs.HideLoading();
                AnalyticsService.TrackError(ex);
                await Dialogs.AlertAsync("No fue posible enviar el correo: " + ex.Message, "Aviso");
            }
            finally
            {
                // Puts back the previous value on success and on failure alike, so a temporary
                // session made only for this request is removed again and a logged-out app stays
                // logged out.
                Global.Default.Sesion = session;
                IsBusy = false;
            }
        }
    }
}
