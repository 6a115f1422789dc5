using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Reports a to-do with the status chosen on its preview: DONE with its result, or NCOM
    /// with its motive, plus the date, time and note of the report.
    /// </summary>
    public class ToDoEditViewModel : BaseViewModel<ToDoModel, string>
    {
        private readonly ITodoRepository _todoRepository;
        /// <summary>
        /// Kept from Init and written into the to-do on save.
        /// </summary>
        private string _status;
        private UserCatalogInfo _selectedMotive;
        private string _note;
        private Command _SaveCommand;

        public ToDoModel SelectedItem { get; private set; }
        /// <summary>
        /// Derived once in Init from the status and raised by hand, since these setters send no
        /// notice.
        /// </summary>
        public bool DoneTask { get; private set; }
        public bool NotCompletedTask { get; private set; }
        public ObservableCollection<UserCatalogInfo> ResultCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> MotiveCollection { get; private set; }

        public UserCatalogInfo SelectedMotive
        {
            get => _selectedMotive;
            set
            {
                _selectedMotive = value;
                OnPropertyChanged();
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                OnPropertyChanged();
            }
        }

        public ToDoEditViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ITodoRepository todoRepository)
            : base(navService, analyticsService)
        {
            _todoRepository = todoRepository;
            ResultCollection = new ObservableCollection<UserCatalogInfo>();
            MotiveCollection = new ObservableCollection<UserCatalogInfo>();
        }

        public override async Task Init(ToDoModel toDo, string status)
        {
            _status = status;
            SelectedItem = toDo;
            // Any status other than "DONE" fills MotiveCollection, even one that is not "NCOM" and
            // so sets neither flag.
            DoneTask = status == "DONE";
            NotCompletedTask = status == "NCOM";
            // The report defaults to now, to the minute.
            var now = DateTime.Now;
            SelectedItem.RegisterDate = now.Date;
            // Seconds are dropped: at 14:37:52 the time becomes 14:37:00.
            SelectedItem.RegisterTime = new TimeSpan(now.Hour, now.Minute, 0);
            var target = DoneTask ? ResultCollection : MotiveCollection;
            foreach (var item in _todoRepository.GetCompleteActivityCatalog())
            {
                target.Add(item);
            }
            OnPropertyChanged(nameof(SelectedItem));
            OnPropertyChanged(nameof(DoneTask));
            OnPropertyChanged(nameof(NotCompletedTask));
        }

        public Command SaveCommand => _SaveCommand
            ?? (_SaveCommand = new Command(async () =>
            {
                if (IsBusy) return;
                // SelectedMotive holds the pick from either list, result or motive alike.
                if (SelectedMotive == null)
                {
                    await Dialogs.AlertAsync(DoneTask ? "Seleccione el resultado de la tarea" : "Seleccione el motivo de la tarea", "Aviso");
                    return;
                }
                IsBusy = true;
                try
                {
                    SelectedItem.Status = _status;
                    // Only the chosen item's Code is stored, as the completion note type.
                    SelectedItem.CompletedNoteType = SelectedMotive.Code;
                    SelectedItem.CompletedNote = Note;
                    _todoRepository.SaveToDoAnswer(SelectedItem);
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de tarea"));
                    await Dialogs.AlertAsync("Incidencia:" + ex.Message);
                    // Reset so the user can correct and retry.
                    IsBusy = false;
                    return;
                }
                IsBusy = false;
                await Dialogs.AlertAsync("Tarea registrada", "Aviso");
                // The preview below this page is left too, back to the screen that opened it.
                await NavService.RemoveLastView();
                var list = NavService.GetLastViewModel() as ToDoListViewModel;
                await NavService.GoBack();
                list?.LoadData();
            }));
    }
}
