/*
 * Shows and edits the signed-in user's profile. Init loads the employee of the session's
 * EmployeeID, or a blank one, overlays territory, sales force and cycle data from the session, and
 * then SetPhoto builds the displayed image. NewCommand2 replaces the photo bytes on the in-memory
 * employee, and SaveCommand validates the personal e-mail and writes the whole employee through
 * the repository, so a new photo or an edited field is lost unless the profile is saved.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The user's profile: employee, territory and cycle from the session; alias, phone, personal
    /// e-mail and photo can be changed and are saved with their sync log row (USRP).
    /// </summary>
    public class ProfileViewModel : BaseViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private EmployeeModel _employee;
        private ImageSource _employeePhoto;
        private Command _closeCommand;
        private Command _newCommand2;
        private Command _saveCommand;

        public ProfileViewModel(INavService navService, IAnalyticsService analyticsService, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
        }

        public EmployeeModel Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                OnPropertyChanged();
            }
        }

        public ImageSource EmployeePhoto
        {
            get => _employeePhoto;
            set
            {
                _employeePhoto = value;
                OnPropertyChanged();
            }
        }

        public override Task Init()
        {
            var sesion = Global.Default.Sesion;
            // A missing employee row still yields a page: a blank model that receives the session
            // fields below.
            var employee = _defaultRepository.GetEmployeeObject(sesion.EmployeeID) ?? new EmployeeModel();
            employee.TerritoryDesc = sesion.TerritoryDesc;
            employee.SFdesc = sesion.SalesForceDesc;
            employee.CycleName = sesion.CycleName;
            employee.CycleD = sesion.CycleDesc;
            // Cycle dates are formatted with the app's date format; a null date stays null instead
            // of becoming text.
            employee.StarDateCycle = sesion.CycleStartDate?.ToString(Global.Default.DateFormat);
            employee.EndDateCycle = sesion.CycleEndDate?.ToString(Global.Default.DateFormat);
            Employee = employee;
            SetPhoto();
            return Task.CompletedTask;
        }

        private void SetPhoto()
        {
            var photo = Employee.Photo;
            // Non-empty photo bytes are shown through a stream factory over the byte array; null
            // or zero-length bytes show the bundled user.png placeholder.
            EmployeePhoto = photo != null && photo.Length > 0
                ? ImageSource.FromStream(() => new MemoryStream(photo))
                : ImageSource.FromFile("user.png");
        }

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));

        /// <summary>
        /// Takes a new photo with the camera; it is kept when the profile is saved.
        /// </summary>
        public Command NewCommand2 => _newCommand2 ?? (_newCommand2 = new Command(async () =>
        {
            try
            {
                var file = await MediaPicker.CapturePhotoAsync();
                // Null means the capture returned no photo, for example when the user cancels; the
                // current photo is kept.
                if (file == null)
                    return;
                using (var stream = await file.OpenReadAsync())
                using (var memory = new MemoryStream())
                {
                    await stream.CopyToAsync(memory);
                    // Only the in-memory employee changes here; the bytes reach storage when
                    // SaveCommand runs.
                    Employee.Photo = memory.ToArray();
                }
                SetPhoto();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Perfil foto"));
                await Dialogs.AlertAsync("No fue posible tomar la foto", "Aviso");
            }
        }));

        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () =>
        {
            // A blank personal e-mail is allowed; a non-blank one only has to contain '@', so 'a@'
            // passes and 'mail.com' is rejected.
            if (!string.IsNullOrWhiteSpace(Employee.Email2) && !Employee.Email2.Contains("@"))
            {
                await Dialogs.AlertAsync("El correo personal no es válido", "Aviso");
                return;
            }
            try
            {
                // Saves the whole employee object, including the session fields copied in by Init;
                // on failure the error is tracked and the page stays open with the edits.
                _defaultRepository.SaveEmployee(Employee);
                await Dialogs.AlertAsync("La información se guardó correctamente", "Información");
                await NavService.GoBack();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Perfil"));
                await Dialogs.AlertAsync("No fue posible guardar la información: " + ex.Message, "Aviso");
            }
        }));
    }
}
