using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Completion of a virtual visit once the virtual-visit server reports it: the duration, the
    /// resources shown, media events and poll answers come from the report; the representative adds
    /// comments, objectives, notes and inventory. SaveCommand stores it through
    /// IVirtualCallRepository.SaveEvent (EKVR sync log row): the visit is done (the preview marked it
    /// finished, VFNS, when the report said Completed).
    /// </summary>
    public class EventVirtualCallViewModel : BaseViewModel<EventVirtualModel>
    {
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly IVirtualCallRepository _virtualCallRepository;
        private VirtualCallResponse _result;
        private bool _validNote;

        public EventVirtualCallViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository, IVirtualCallRepository virtualCallRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            _virtualCallRepository = virtualCallRepository;
            EventProductCollection = new ObservableCollection<EventProductModel>();
            EventNoteCollection = new ObservableCollection<EventNoteModel>();
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            NoteTypeCollection = new ObservableCollection<UserCatalogInfo>();
            NoteSubTypeCollection = new ObservableCollection<UserCatalogInfo>();
            NoteProductCollection = new ObservableCollection<EventProductModel>();
            PrefFP = PrefFrec = PrefESP = PrefAUD = PrefUV = "";
        }

        private bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(name);
            return true;
        }

        private static void Fill<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            target.Clear();
            foreach (var i in items)
                target.Add(i);
        }

        #region Visit

        private EventModel _selectedItem;
        private bool? _isLoaded;
        private List<UserCatalogInfo> _comments, _objectives;
        private UserCatalogInfo _comment, _objective;
        private Command _saveCommand;

        public EventModel SelectedItem { get => _selectedItem; set => Set(ref _selectedItem, value); }
        public List<CrmConfigModel> CrmConfig { get; private set; }
        public bool? IsLoaded { get => _isLoaded; set => Set(ref _isLoaded, value); }
        public bool VirtualCallEvent => true;
        public string FloatIcon => "save.png";
        public string PrefFP { get; private set; }
        public string PrefFrec { get; private set; }
        public string PrefESP { get; private set; }
        public string PrefAUD { get; private set; }
        public string PrefUV { get; private set; }
        public List<UserCatalogInfo> CommentsCollection { get => _comments; set => Set(ref _comments, value); }
        public List<UserCatalogInfo> ObjectiveCollection { get => _objectives; set => Set(ref _objectives, value); }
        public UserCatalogInfo Comment { get => _comment; set => Set(ref _comment, value); }
        public UserCatalogInfo Objective { get => _objective; set => Set(ref _objective, value); }
        public ObservableCollection<EventProductModel> EventProductCollection { get; private set; }

        public override Task Init(EventVirtualModel data)
        {
            SelectedItem = data.CurrentEvent;
            _result = data.Result;
            var item = SelectedItem;
            var sesion = Global.Default.Sesion;
            CrmConfig = _defaultRepository.GetCrmRules();
            try
            {
                item.RegisterDate = _result.StartDateTime.Date;
                item.RegisterTime = _result.StartDateTime.TimeOfDay;
                item.MinutesDuration = Math.Max(0, (int)Math.Round((_result.EndDateTime - _result.StartDateTime).TotalMinutes));
                CommentsCollection = _eventRepository.GetEventVirtualCommentsCatalog(item.CustomerType);
                ObjectiveCollection = _eventRepository.GetEventVirtualObjectivesCatalog(item.CustomerType);
                var products = _eventRepository.GetProductsList("PROM", sesion.SalesForceId, item.CustomerType);
                var shown = (_result.Presented ?? new ResourceUse[0]).Select(r => r.resourceId).ToList();
                Fill(EventProductCollection, products.Where(p => shown.Contains(p.ProductId.ToString())).Select(p => new EventProductModel
                {
                    ProductId = p.ProductId,
                    ProductName = p.ProductName,
                    Sequence = shown.IndexOf(p.ProductId.ToString()) + 1
                }).OrderBy(p => p.Sequence));
                Fill(NoteTypeCollection, _eventRepository.GetEventNoteTypeCatalog(item.CustomerType));
                Fill(NoteProductCollection, products);
                Fill(EventInventoryCollection, _eventRepository.GetEventInventoryConfiguration(sesion.TerritoryID, sesion.SalesForceId, item.CustomerID, item.ID));
                foreach (var cfg in CrmConfig.Where(x => x.CrmSection == "FREVNT" && x.CrmType == "LBL" && x.Visible && (x.SalesForceId == null || x.SalesForceId == sesion.SalesForceId) && (x.CustomerType == item.CustomerType || x.CustomerType == "ALL")).OrderBy(o => o.Sort))
                {
                    switch (cfg.CrmField)
                    {
                        case "PregFP": PrefFP = cfg.Label; break;
                        case "PregF": PrefFrec = cfg.Label; break;
                        case "PreESP": PrefESP = cfg.Label; break;
                        case "PreAUD": PrefAUD = cfg.Label; break;
                        case "PregUV": PrefUV = cfg.Label; break;
                    }
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Visita virtual"));
                Dialogs.Alert("No fue posible cargar la visita: " + ex.Message, "Aviso");
            }
            IsLoaded = true;
            return Task.CompletedTask;
        }

        public void backbutton()
        {
            NavService.GoBack();
        }

        public async Task HomeButton()
        {
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }

        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));

        private async Task ExecuteSaveCommand()
        {
            if (IsBusy)
                return;
            if (EventInventoryCollection.Any(s => s.Mandatory && !s.Inventory.HasValue) && !WithoutInventory && EnableInventory)
            {
                await Dialogs.AlertAsync("Capture el inventario de los productos obligatorios.", "Aviso");
                return;
            }
            if (!await Dialogs.ConfirmAsync("¿Desea registrar la visita virtual?", "Aviso", "Si", "No"))
                return;
            IsBusy = true;
            Dialogs.ShowLoading("Guardando");
            try
            {
                var item = SelectedItem;
                item.Comments = Comment?.Code;
                item.Objective = Objective?.Code;
                item.WithoutInventory = WithoutInventory;
                _virtualCallRepository.SaveEvent(item.ID, Guid.NewGuid().ToString(), item.PromotionalSpecitalty, item,
                    EventProductCollection.ToList(), EventNoteCollection.ToList(), EventInventoryCollection.ToList(),
                    _result.Presented, _result.MediaEvents, _result.SurveyResult);
                await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
            }
            catch (Exception ex)
            {
                Dialogs.HideLoading();
                IsBusy = false;
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Visita virtual"));
                await Dialogs.AlertAsync("No fue posible registrar la visita: " + ex.Message, "Aviso");
                return;
            }
            Dialogs.HideLoading();
            IsBusy = false;
            await Dialogs.AlertAsync("La visita se registró correctamente", "Información");
            await HomeButton();
        }

        #endregion

        #region Notes

        private UserCatalogInfo _noteType, _noteSubType;
        private EventProductModel _noteProduct;
        private EventNoteModel _selectedNoteModel;
        private string _note;
        private bool _startEditNote = true, _beginEditNote, _noteItWasEdited;
        private Command _addNote, _saveNote, _cancelNote;

        public ObservableCollection<EventNoteModel> EventNoteCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> NoteTypeCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> NoteSubTypeCollection { get; private set; }
        public ObservableCollection<EventProductModel> NoteProductCollection { get; private set; }
        public bool StartEditNote { get => _startEditNote; set => Set(ref _startEditNote, value); }
        public bool BeginEditNote { get => _beginEditNote; set => Set(ref _beginEditNote, value); }
        public bool NoteItWasEdited { get => _noteItWasEdited; set => Set(ref _noteItWasEdited, value); }
        public string Note { get => _note; set => Set(ref _note, value); }
        public EventProductModel NoteSelectedProductItem { get => _noteProduct; set => Set(ref _noteProduct, value); }
        public UserCatalogInfo NoteSelectedSubTypeItem { get => _noteSubType; set => Set(ref _noteSubType, value); }

        public UserCatalogInfo NoteSelectedTypeItem
        {
            get => _noteType;
            set
            {
                if (Set(ref _noteType, value))
                    Fill(NoteSubTypeCollection, value == null ? new List<UserCatalogInfo>() : _eventRepository.GetEventNoteSubType(value.Code, SelectedItem.CustomerType));
            }
        }

        public EventNoteModel SelectedNoteModel
        {
            get => _selectedNoteModel;
            set
            {
                if (!Set(ref _selectedNoteModel, value) || value == null)
                    return;
                StartEditNote = false;
                BeginEditNote = true;
                NoteSelectedTypeItem = NoteTypeCollection.FirstOrDefault(s => s.Code == value.Type);
                NoteSelectedSubTypeItem = NoteSubTypeCollection.FirstOrDefault(s => s.Code == value.SubType);
                NoteSelectedProductItem = NoteProductCollection.FirstOrDefault(s => s.ProductId == value.ProductId);
                Note = value.Note;
            }
        }

        /// <summary>
        /// Reports (once) that the last note was saved, so the notes section can close.
        /// </summary>
        public bool ValidateNoteG()
        {
            var valid = _validNote;
            _validNote = false;
            return valid;
        }

        public Command AddNote => _addNote ?? (_addNote = new Command(() =>
        {
            SelectedNoteModel = null;
            StartEditNote = false;
            BeginEditNote = true;
        }));

        public Command CancelNote => _cancelNote ?? (_cancelNote = new Command(ClearNote));

        private void ClearNote()
        {
            StartEditNote = true;
            BeginEditNote = false;
            NoteSelectedTypeItem = null;
            NoteSelectedSubTypeItem = null;
            NoteSelectedProductItem = null;
            Note = "";
            _selectedNoteModel = null;
        }

        public Command SaveNote => _saveNote ?? (_saveNote = new Command(async () =>
        {
            if (string.IsNullOrWhiteSpace(Note) || NoteSelectedTypeItem == null)
            {
                await Dialogs.AlertAsync("Capture el tipo y el texto de la nota", "Aviso");
                return;
            }
            var note = SelectedNoteModel ?? new EventNoteModel { ID = Guid.NewGuid().ToString(), EventId = SelectedItem.ID };
            note.Type = NoteSelectedTypeItem.Code;
            note.TypeDescription = NoteSelectedTypeItem.Description;
            note.SubType = NoteSelectedSubTypeItem?.Code ?? "";
            note.SubTypeDescription = NoteSelectedSubTypeItem?.Description ?? "";
            note.ProductId = NoteSelectedProductItem?.ProductId ?? 0;
            note.ProductName = NoteSelectedProductItem?.ProductName;
            note.Note = Note.ToCleanString();
            note.EventDate = DateTime.Now;
            note.TDescription = note.TypeSubTypeDescription;
            if (SelectedNoteModel == null)
                EventNoteCollection.Add(note);
            else
                note.IsEdited = true;
            NoteItWasEdited = true;
            _validNote = true;
            ClearNote();
        }));

        #endregion

        #region Inventory

        private bool _enableInventory = true, _enableResetInventory, _inventoryItWasEdited, _withoutInventory, _withInventoryRegistered, _withOutInventoryRegistered;
        private Command _resetInventory, _withoutInventoryCommand;
        private ICommand _tapEventInventory;

        public ObservableCollection<EventInventoryModel> EventInventoryCollection { get; private set; }
        public bool EnableInventory { get => _enableInventory; set => Set(ref _enableInventory, value); }
        public bool EnableResetInventory { get => _enableResetInventory; set => Set(ref _enableResetInventory, value); }
        public bool InventoryItWasEdited { get => _inventoryItWasEdited; set => Set(ref _inventoryItWasEdited, value); }
        public bool WithoutInventory { get => _withoutInventory; set => Set(ref _withoutInventory, value); }
        public bool WithInventoryRegistered { get => _withInventoryRegistered; set => Set(ref _withInventoryRegistered, value); }
        public bool WithOutInventoryRegistered { get => _withOutInventoryRegistered; set => Set(ref _withOutInventoryRegistered, value); }

        /// <summary>
        /// The template's click handler asks first and sets the flags; the command clears what was
        /// captured, since the visit goes without inventory.
        /// </summary>
        public Command WithoutInventoryCommand => _withoutInventoryCommand ?? (_withoutInventoryCommand = new Command(() =>
        {
            if (!WithoutInventory)
                return;
            foreach (var row in EventInventoryCollection)
                row.ItWasModified2 = false;
        }));

        public Command ResetInventoryCommand => _resetInventory ?? (_resetInventory = new Command(() =>
        {
            WithoutInventory = false;
            WithOutInventoryRegistered = false;
            WithInventoryRegistered = EventInventoryCollection.Any(s => s.ItWasModified2);
            EnableInventory = true;
            EnableResetInventory = false;
            InventoryItWasEdited = true;
        }));

        public ICommand TapEventInventory => _tapEventInventory ?? (_tapEventInventory = new Command(async () =>
        {
            if (!EnableInventory)
                return;
            if (EventInventoryCollection.Count == 0)
            {
                await Dialogs.AlertAsync("No hay productos configurados para el inventario", "Información");
                return;
            }
            // The inventory is captured in the editable grid, as the visit detail shows it read-only.
            Global.Default.EnableGridInventory = true;
            InventoryItWasEdited = true;
            await NavService.NavigateTo<EventInventoryViewModel, ObservableCollection<EventInventoryModel>, string>(EventInventoryCollection, "Inventario");
        }));

        #endregion
    }
}
