/*
 * Completes a virtual visit from the server report passed in EventVirtualModel.Result, then saves
 * it. Init copies the start date, start time and rounded duration onto the event. It then loads
 * the comment, objective, note and inventory catalogs, builds the products shown in presentation
 * order, and reads field labels from the CRM rules. A load failure is alerted, and IsLoaded is
 * still set. ExecuteSaveCommand checks mandatory inventory and asks for confirmation. It writes
 * the comment and objective codes and the without-inventory flag onto the event and passes the
 * collections and report parts to SaveEvent. Finally it reloads the visits tab's EventsPageModel
 * and pops to the root page. The inventory commands toggle the capture flags and hand the same
 * EventInventoryCollection instance to the inventory page, and SaveEvent receives that collection.
 */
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
    public class EventVirtualCallViewModel : EventNotesViewModel<EventVirtualModel>
    {
        private readonly IDefaultRepository _defaultRepository;
        private readonly IVirtualCallRepository _virtualCallRepository;
        /// <summary>
        /// Assigned in Init and read again at save time for Presented, MediaEvents and
        /// SurveyResult, so a save needs Init to have run first.
        /// </summary>
        private VirtualCallResponse _result;

        public EventVirtualCallViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository, IVirtualCallRepository virtualCallRepository)
            : base(navService, analyticsService, eventRepository)
        {
            _defaultRepository = defaultRepository;
            _virtualCallRepository = virtualCallRepository;
            // Created in the constructor, before Init, so the bindings have collections even when
            // loading fails.
            EventProductCollection = new ObservableCollection<EventProductModel>();
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            // Labels start empty, so a field with no matching CRM rule shows a blank label instead
            // of null.
            PrefFP = PrefFrec = PrefESP = PrefAUD = PrefUV = "";
        }

        #region Visit

        /// <summary>
        /// Null until Init finishes, then true whether or not the load succeeded.
        /// </summary>
        private bool? _isLoaded;
        private List<UserCatalogInfo> _comments, _objectives;
        private UserCatalogInfo _comment, _objective;
        private Command _saveCommand;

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
            // SelectedItem is set before the try, because the base class's type setter and the
            // note save both read it.
            SelectedItem = data.CurrentEvent;
            _result = data.Result;
            var item = SelectedItem;
            var sesion = Global.Default.Sesion;
            // Called outside the try, so an exception here leaves Init without the alert and
            // without setting IsLoaded.
            CrmConfig = _defaultRepository.GetCrmRules();
            try
            {
                item.RegisterDate = _result.StartDateTime.Date;
                item.RegisterTime = _result.StartDateTime.TimeOfDay;
                // For example, start 10:05:40 and end 10:38:10 give 32.5 minutes. Math.Round's
                // default rounds halves to even, which gives 32. An end before the start is
                // clamped to 0.
                item.MinutesDuration = Math.Max(0, (int)Math.Round((_result.EndDateTime - _result.StartDateTime).TotalMinutes));
                CommentsCollection = _eventRepository.GetEventVirtualCommentsCatalog(item.CustomerType);
                ObjectiveCollection = _eventRepository.GetEventVirtualObjectivesCatalog(item.CustomerType);
                // The same PROM product list feeds both the shown-products list and the note
                // product catalog.
                var products = _eventRepository.GetProductsList("PROM", sesion.SalesForceId, item.CustomerType);
                // Join keeps the order of the report's Presented entries and yields one product ID
                // per match. A resource presented twice yields its ID twice, and a resource with
                // no promotional entry is dropped. A null Presented yields an empty list.
                var shown = (_result.Presented ?? new ResourceUse[0]).Join(_virtualCallRepository.GetPromotionalList(item.CustomerType, item.PromotionalSpecitalty, null), r => r.resourceId, v => v.ID, (r, v) => v.ProductId.ToString()).ToList();
                // Sequence is the first position in shown plus one. For example, shown
                // ["17","5","17"] gives product 17 Sequence 1 and product 5 Sequence 2, and
                // products that were not shown are left out.
                Fill(EventProductCollection, products.Where(p => shown.Contains(p.ProductId.ToString())).Select(p => new EventProductModel
                {
                    ProductId = p.ProductId,
                    ProductName = p.ProductName,
                    Sequence = shown.IndexOf(p.ProductId.ToString()) + 1
                }).OrderBy(p => p.Sequence));
                Fill(NoteTypeCollection, _eventRepository.GetEventNoteTypeCatalog(item.CustomerType));
                Fill(NoteProductCollection, products);
                Fill(EventInventoryCollection, _eventRepository.GetEventInventoryConfiguration(sesion.TerritoryID, sesion.SalesForceId, item.CustomerID, item.ID));
                // The rules are ordered by Sort, so when several rules match the same field the
                // one sorted last overwrites the others. A rule applies when SalesForceId is null
                // or equals the session's, and CustomerType equals the visit's or is ALL.
                foreach (var cfg in CrmConfig.Where(x => x.CrmSection == "FREVNT" && x.CrmType == "LBL" && x.Visible && (x.SalesForceId == null || x.SalesForceId == sesion.SalesForceId) && (x.CustomerType == item.CustomerType || x.CustomerType == "ALL")).OrderBy(o => o.Sort))
                {
                    // CrmField values other than the five below are ignored.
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
                // Whatever was assigned before the failure stays in place; the remaining
                // collections and labels keep their previous contents.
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
            // Pops the whole navigation stack to the root page without animation.
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }

        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));

        private async Task ExecuteSaveCommand()
        {
            // While a save is running, a further tap returns without doing anything.
            if (IsBusy)
                return;
            // A mandatory row with no Inventory value blocks the save only while WithoutInventory
            // is false and EnableInventory is true.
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
                // A missing selection stores a null code.
                item.Comments = Comment?.Code;
                item.Objective = Objective?.Code;
                item.WithoutInventory = WithoutInventory;
                // A new GUID is generated for every save and passed as the second argument.
                _virtualCallRepository.SaveEvent(item.ID, Guid.NewGuid().ToString(), item.PromotionalSpecitalty, item,
                    EventProductCollection.ToList(), EventNoteCollection.ToList(), EventInventoryCollection.ToList(),
                    _result.Presented, _result.MediaEvents, _result.SurveyResult);
                // Reloads today's counts on the visits tab. It runs inside the try, so an
                // exception here reaches the same error alert even though SaveEvent has already
                // run.
                await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
            }
            catch (Exception ex)
            {
                // On failure the loading dialog and the busy flag are reset before the alert, and
                // the user stays on this page.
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

        #region Inventory

        /// <summary>
        /// _enableInventory starts true, so inventory capture is open until a flag closes it.
        /// </summary>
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
            // Runs only once the click handler has already set WithoutInventory; it then clears
            // ItWasModified2 on every row.
            if (!WithoutInventory)
                return;
            foreach (var row in EventInventoryCollection)
                row.ItWasModified2 = false;
        }));

        public Command ResetInventoryCommand => _resetInventory ?? (_resetInventory = new Command(() =>
        {
            // Reopens capture. WithInventoryRegistered becomes true only if some row still has
            // ItWasModified2 set.
            WithoutInventory = false;
            WithOutInventoryRegistered = false;
            WithInventoryRegistered = EventInventoryCollection.Any(s => s.ItWasModified2);
            EnableInventory = true;
            EnableResetInventory = false;
            InventoryItWasEdited = true;
        }));

        public ICommand TapEventInventory => _tapEventInventory ?? (_tapEventInventory = new Command(async () =>
        {
            // Does nothing while capture is disabled, for example after the visit is marked
            // without inventory.
            if (!EnableInventory)
                return;
            if (EventInventoryCollection.Count == 0)
            {
                await Dialogs.AlertAsync("No hay productos configurados para el inventario", "Información");
                return;
            }
            // The inventory is captured in the editable grid, as the visit detail shows it read-only.
            Global.Default.EnableGridInventory = true;
            // The edited flag is set before navigating, whether or not anything is then changed on
            // the grid.
            InventoryItWasEdited = true;
            // The same collection instance goes to the inventory page, which is the list that
            // SaveEvent later receives.
            await NavService.NavigateTo<EventInventoryViewModel, ObservableCollection<EventInventoryModel>, string>(EventInventoryCollection, "Inventario");
        }));

        #endregion
    }
}
