/*
 * Loads one visit into a set of editable sections, keeps its draft flags in the global event
 * session while it is edited, and writes everything back in one repository call. Init sets the
 * type and check-in flags, reads the CRM rules and calls LoadData, which fills catalogs,
 * stock-annotated options and the rows already stored for the visit; StartSession then replaces
 * the global session. The section commands add and remove rows in the observable collections and
 * flip the paired enable/registered flags, each flag change pushing into the session through
 * UpdateSession. ExecuteSaveCommand validates, turns the chosen catalog items back into codes,
 * diffs each collection against the rows loaded from storage to mark deletions, saves, ends the
 * session and returns to the root page. Init has to run first: the commands, SetNote and Validate
 * read the collections, SelectedItem and CrmConfig it sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Registration of a visit (planned, additional or express): the sections EventEditPage builds
    /// from KCrmConfig bind here. The visit is kept in the sleep session while it is edited, and
    /// SaveCommand stores it through IEventRepository.SaveOrUpdateEvent, which writes its EDON sync
    /// log row.
    /// </summary>
    public class EventEditViewModel : EventNotesViewModel<EventModel>
    {
        private readonly IDefaultRepository _defaultRepository;
        private readonly ICustomerRelationRepository _customerRelationRepository;
        private readonly ISampleRepository _sampleRepository;
        private readonly IPromoMaterialRepository _materialRepository;
        private readonly IEventInventoryRepository _inventoryRepository;
        /// <summary>
        /// One log per visual-aid viewing in this editing session; kept only in memory until
        /// ExecuteSaveCommand passes them to SaveOrUpdateEvent, which is also where their EventId
        /// is rewritten.
        /// </summary>
        private readonly List<EventPromoHelperLog> _promoLogs = new List<EventPromoHelperLog>();
        /// <summary>
        /// These five lists hold the rows as read from storage for a stored visit and stay empty
        /// for a new one; at save, Removed compares them with the current collections so rows the
        /// user took out are sent back marked Deleted.
        /// </summary>
        private List<EventProductModel> _dbProducts = new List<EventProductModel>();
        private List<EventSampleModel> _dbSamples = new List<EventSampleModel>();
        private List<EventMaterialModel> _dbMaterials = new List<EventMaterialModel>();
        private List<EventNoteModel> _dbNotes = new List<EventNoteModel>();
        private List<EventImage> _dbImages = new List<EventImage>();
        /// <summary>
        /// Bytes of the last captured photo, pending until SaveImage stores them or ClearImage
        /// drops them; null means no photo is waiting.
        /// </summary>
        private byte[] _tempPhotoBytes;
        /// <summary>
        /// Set by SaveImage and read-and-reset by CanClickColse.
        /// </summary>
        private bool _validImage;

        public EventEditViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository, ICustomerRelationRepository customerRelationRepository,
            ISampleRepository sampleRepository, IPromoMaterialRepository materialRepository, IEventInventoryRepository inventoryRepository)
            : base(navService, analyticsService, eventRepository)
        {
            _sampleRepository = sampleRepository;
            _materialRepository = materialRepository;
            _inventoryRepository = inventoryRepository;
            _defaultRepository = defaultRepository;
            _customerRelationRepository = customerRelationRepository;
            // The collections are created once here; nothing in this class assigns them again, so
            // later steps add to and clear these same instances that the page binds to.
            EventProductCollection = new ObservableCollection<EventProductModel>();
            EventSampleCollection = new ObservableCollection<EventSampleModel>();
            EventMaterialCollection = new ObservableCollection<EventMaterialModel>();
            EventImageCollection = new ObservableCollection<EventImage>();
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            CustomerRelations = new ObservableCollection<CustomerRelationshipMultiple>();
            AccompaniedByMultipleCollection = new ObservableCollection<EventAccompaniedMultipleModel>();
            // Default labels for the note fields; SetNote replaces them with the labels of the
            // matching configuration rows.
            TTitle = "Tipo";
            STTitle = "Subtipo";
            PTitle = "Producto";
            NTitle = "Escriba su nota aquí";
        }

        #region Visit

        /// <summary>
        /// Null until Init has finished, then true; nothing here sets it back to false.
        /// </summary>
        private bool? _isLoaded;
        private bool _plannedEvent, _vapEvent, _expressEvent, _checkInEvent, _inProgressEvent, _infoModifed;

        public List<CrmConfigModel> CrmConfig { get; set; }
        public bool? IsLoaded { get => _isLoaded; set => Set(ref _isLoaded, value); }
        public bool PlannedEvent { get => _plannedEvent; set => Set(ref _plannedEvent, value); }
        public bool VapEvent { get => _vapEvent; set => Set(ref _vapEvent, value); }
        public bool ExpressEvent { get => _expressEvent; set => Set(ref _expressEvent, value); }

        /// <summary>
        /// With check-in (rule 0cac2fb7) the register date and time come from the check-in and are
        /// shown, not edited.
        /// </summary>
        public bool CheckInEvent { get => _checkInEvent; set => Set(ref _checkInEvent, value); }
        public bool InProgressEvent { get => _inProgressEvent; set => Set(ref _inProgressEvent, value); }
        /// <summary>
        /// Set by the general-information section on each change; the sleep session follows it.
        /// </summary>
        public bool infoModifed
        {
            get => _infoModifed;
            set
            {
                // There is no equality check in this setter, so every assignment, even of the same
                // value, raises the change and copies the current comment, objective and flags
                // into the session.
                _infoModifed = value;
                OnPropertyChanged();
                UpdateSession();
            }
        }
        /// <summary>
        /// Computed from CheckInEvent, whose setter does not notify this property; LoadData raises
        /// its change explicitly at the end.
        /// </summary>
        public bool EnableRegisterDateTime => !CheckInEvent;

        /// <summary>
        /// 1 when the representative has samples in stock, so a visit without samples gets the
        /// stronger notice.
        /// </summary>
        public int Messagerule => SampleCollectionOptions != null && SampleCollectionOptions.Any(s => s.Available > 0) ? 1 : 0;

        /// <summary>
        /// The flags must be set before LoadData, which reads CheckInEvent, ExpressEvent and
        /// InProgressEvent to choose its register date, stored rows and planned products.
        /// </summary>
        public override async Task Init(EventModel entry)
        {
            SelectedItem = entry;
            Global.Default.CustomerType = entry.CustomerType;
            CrmConfig = _defaultRepository.GetCrmRules();
            PlannedEvent = entry.EventRegisterType == EventRegisterType.Planned;
            VapEvent = entry.EventRegisterType == EventRegisterType.VAP;
            ExpressEvent = entry.EventRegisterType == EventRegisterType.Express;
            InProgressEvent = entry.Status == "PROG";
            // Global.Default.Sesion must already exist here; the rule value is read for the
            // visit's customer type.
            var checkInRule = Global.Default.Sesion.GetRuleConfigValueFromMemory("0cac2fb7-3ff6-4371-831a-275a7d04ed8c", entry.CustomerType);
            // Check-in needs the rule value 1 and a visit ID, so a visit without an ID never
            // counts as a check-in visit.
            CheckInEvent = checkInRule != null && checkInRule.Value == 1 && !string.IsNullOrEmpty(entry.ID);
            // A failure while loading is tracked and shown, but StartSession and IsLoaded still
            // run, so the page opens with whatever was loaded before the exception.
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de visita"));
                await Dialogs.AlertAsync("No fue posible cargar la visita: " + ex.Message, "Aviso");
            }
            StartSession();
            IsLoaded = true;
        }

        /// <summary>
        /// Fills every section for SelectedItem: register date, catalogs, options with stock, the
        /// stored rows of an existing visit, planned products, inventory configuration, contacts,
        /// and the selected catalog items and flags.
        /// </summary>
        private void LoadData()
        {
            var item = SelectedItem;
            string type = item.CustomerType;
            var sesion = Global.Default.Sesion;

            // Outside check-in, or when no usable start is stored, the register date is the
            // current moment; years before 1901 count as no value, so a stored DateTime.MinValue
            // also falls back to now.
            DateTime? start = CheckInEvent ? _eventRepository.GetStarRegisterDate(item.ID) : null;
            if (start == null || start.Value.Year < 1901)
                start = DateTime.Now;
            // Seconds are dropped: a start at 10:37:52 becomes the date plus a time of 10:37.
            item.RegisterDate = start.Value.Date;
            item.RegisterTime = new TimeSpan(start.Value.Hour, start.Value.Minute, 0);

            // Each catalog is read for the visit's customer type, so the same screen can show
            // different choices per type.
            CommentsCollection = _eventRepository.GetEventCommentsCatalog(type);
            ObjectiveCollection = _eventRepository.GetEventObjectivesCatalog(type);
            AccompaniedByCollection = _eventRepository.GetEventAccompaniedByCatalog(type);
            DurationCollection = _eventRepository.GetEventDurationCatalog(type);
            EventRegisterTypeColeccion = _eventRepository.GetEventRegisterTypeCatalog(type);
            EventContactinColeccion = _eventRepository.GetContactInCatalog("", type);
            ProductCollectionOptions = _eventRepository.GetProductsList("PROM", sesion.SalesForceId, type);
            SampleCollectionOptions = _eventRepository.GetSamplesList(sesion.SalesForceId, type);
            MaterialCollectionOptions = _eventRepository.GetMaterialList(sesion.SalesForceId, type);
            // The options carry the representative's stock (KSampleInfo, KMaterialInfo).
            var sampleStock = _sampleRepository.GetSamplesData();
            // Available is replaced by the sum over all stock rows of the same product: rows of 4
            // and 6 give 10, and a product with no stock row gets 0.
            SampleCollectionOptions.ForEach(o => o.Available = sampleStock.Where(s => s.ProductId == o.ProductId).Sum(s => s.Available));
            var materialStock = _materialRepository.GetPromotionalMaterialData();
            MaterialCollectionOptions.ForEach(o => o.Available = materialStock.Where(s => s.ProductId == o.ProductId).Sum(s => s.Available));
            ImageTypeCollection = _eventRepository.GetEventImageTypeCatalog(type);
            Fill(NoteTypeCollection, _eventRepository.GetEventNoteTypeCatalog(type));
            Fill(NoteProductCollection, ProductCollectionOptions);

            // For a visit that is not in progress the stored row is looked up here and again just
            // below; a visit in progress loads its rows even when no stored model is found.
            bool stored = !string.IsNullOrEmpty(item.ID) && (InProgressEvent || _eventRepository.GetEventModelById(item.ID) != null);
            if (stored)
            {
                var saved = _eventRepository.GetEventModelById(item.ID);
                if (saved != null)
                {
                    item.Comments = saved.Comments;
                    item.Objective = saved.Objective;
                    item.AccompaniedBy = saved.AccompaniedBy;
                    item.AccompaniedByManager = saved.AccompaniedByManager;
                    item.MinutesDuration = saved.MinutesDuration;
                    item.Comment2 = saved.Comment2;
                    item.Objective2 = saved.Objective2;
                    item.Signature = saved.Signature;
                    item.ERegisterType = saved.ERegisterType;
                    item.ContactIn = saved.ContactIn;
                    item.WithoutInventory = saved.WithoutInventory;
                    item.WithoutSamples = saved.WithoutSamples;
                    item.WithoutSignature = saved.WithoutSignature;
                }
                _dbProducts = _eventRepository.GetEventProducts(item.ID);
                _dbSamples = _eventRepository.GetEventSamples(item.ID);
                _dbMaterials = _eventRepository.GetEventMaterials(item.ID);
                _dbNotes = _eventRepository.GetEventNotes(item.ID, type);
                _dbImages = _eventRepository.GetEventImages(item.ID, type);
                DBEventMultiple = _eventRepository.GetEventMultiple(item.ID);
                DBAccompaniedByMultipleCollection = _eventRepository.GetEventAccompaniedMultiples(item.ID, item.CustomerID);
            }

            // Stored product rows take precedence; only a visit with none, a current cycle and a
            // non-express type gets the planned products, and otherwise the list stays empty.
            if (_dbProducts.Count > 0)
            {
                Fill(EventProductCollection, _dbProducts);
            }
            else if (sesion.CycleID.HasValue && !ExpressEvent)
            {
                // The plan is read for the customer type, promotional specialty, cycle and the
                // visit's number; each row's ID is nulled so the plan row's identifier is not
                // carried into the visit.
                foreach (var planned in _eventRepository.GetEventPlanProduct(type, item.PromotionalSpecitalty, sesion.CycleID.Value, "PROM", _eventRepository.GetEventNumVisit(item.ID)))
                {
                    planned.ID = null;
                    EventProductCollection.Add(planned);
                }
            }
            Fill(EventSampleCollection, _dbSamples);
            Fill(EventMaterialCollection, _dbMaterials);
            Fill(EventNoteCollection, _dbNotes);
            Fill(EventImageCollection, _dbImages);
            foreach (var sample in EventSampleCollection)
            {
                // An editable sample may use its own stored quantity on top of current stock:
                // stock 5 and stored quantity 2 give Available 7, so Validate accepts up to 7.
                var stock = SampleCollectionOptions.FirstOrDefault(s => s.ProductId == sample.ProductId);
                sample.Available = (stock != null ? stock.Available : 0) + (sample.Quantity ?? 0);
                sample.IsEditableScreen = true;
            }
            // A new visit passes an empty string as its ID when reading the inventory
            // configuration.
            Fill(EventInventoryCollection, _eventRepository.GetEventInventoryConfiguration(sesion.TerritoryID, sesion.SalesForceId, item.CustomerID, item.ID ?? ""));
            // Mandatory is decided per product and the visit's promotional specialty; Validate
            // uses it for the required-inventory check.
            foreach (var product in EventInventoryCollection)
                product.Mandatory = _inventoryRepository.GetInventoryRulesMandatory(product.ProductId, item.PromotionalSpecitalty);

            // Each related customer becomes a checkable row whose RelationId is the related
            // customer's ID; at save these rows are compared with DBEventMultiple by that ID.
            Fill(CustomerRelations, _customerRelationRepository.GetCustomerRelationships(item.CustomerID).Select(r => new CustomerRelationshipMultiple
            {
                RelationId = r.CustomerID,
                CustomerId = item.CustomerID,
                MultipleType = r.CustomerType,
                CustomerType = r.CustomerType,
                Description = r.CustomerName
            }));
            // One checkable row per accompanied-by catalog entry; at save they are compared with
            // DBAccompaniedByMultipleCollection by Code.
            Fill(AccompaniedByMultipleCollection, AccompaniedByCollection.Select(a => new EventAccompaniedMultipleModel
            {
                Code = a.Code,
                Description = a.Description,
                EventId = item.ID
            }));

            // A stored visit comes with the catalogs' descriptions (GetEventModelById).
            Comment = CommentsCollection.FirstOrDefault(s => s.Description == item.Comments);
            // Duration is matched by its code text, so a stored 30 finds the entry with Code "30";
            // register type and contact are stored as codes and matched by Code.
            Objective = ObjectiveCollection.FirstOrDefault(s => s.Description == item.Objective);
            AccompaniedBy = AccompaniedByCollection.FirstOrDefault(s => s.Description == item.AccompaniedBy);
            AccompaniedToggle = item.AccompaniedByManager;
            MinutesDuration = DurationCollection.FirstOrDefault(s => s.Code == item.MinutesDuration.ToString());
            ERegisterType = EventRegisterTypeColeccion.FirstOrDefault(s => s.Code == item.ERegisterType);
            ContactIn = EventContactinColeccion.FirstOrDefault(s => s.Code == item.ContactIn);

            // "== true" treats a null stored flag as false. WithInventoryRegistered is true only
            // when no without-inventory mark exists and at least one product already has a
            // captured value.
            WithoutInventory = item.WithoutInventory == true;
            WithOutInventoryRegistered = WithoutInventory;
            WithInventoryRegistered = !WithoutInventory && EventInventoryCollection.Any(s => s.Inventory.HasValue);
            EnableInventory = !WithoutInventory;
            EnableResetInventory = WithoutInventory;
            WithoutSamples = item.WithoutSamples == true;
            WithOutSamplesRegistered = WithoutSamples;
            EnableSamples = !WithoutSamples;
            EnableResetSamples = WithoutSamples;
            // SetSignatureState also writes WithoutSignature into SelectedItem and pushes the
            // flags through UpdateSession.
            SetSignatureState(item.WithoutSignature == true);
            // Messagerule and EnableRegisterDateTime are computed values with no setter of their
            // own, so their change is raised here after the options and CheckInEvent are known.
            OnPropertyChanged(nameof(Messagerule));
            OnPropertyChanged(nameof(EnableRegisterDateTime));
        }

        /// <summary>
        /// The visit being edited is kept in Global.Default.EventSession, which App.OnSleep stores so
        /// it can be resumed after the next login.
        /// </summary>
        private void StartSession()
        {
            // An earlier session counts only when it belongs to the same customer and register
            // type; the visit ID is not compared.
            var session = Global.Default.EventSession;
            if (session != null && session.CustomerId == SelectedItem.CustomerID && session.EventRegister == SelectedItem.EventRegisterType)
            {
                // From a matching session only non-null texts and true flags are taken over; a
                // false flag never clears what LoadData set.
                if (session.Comment2 != null)
                    SelectedItem.Comment2 = session.Comment2;
                if (session.Objective2 != null)
                    SelectedItem.Objective2 = session.Objective2;
                if (session.WithoutInventory == true)
                {
                    WithoutInventory = WithOutInventoryRegistered = EnableResetInventory = true;
                    EnableInventory = WithInventoryRegistered = false;
                }
                if (session.WithoutSamples == true)
                {
                    WithoutSamples = WithOutSamplesRegistered = EnableResetSamples = true;
                    EnableSamples = false;
                }
                if (session.WithoutSignature == true)
                    SetSignatureState(true);
            }
            // The session is always replaced by a new object for this visit; EventId is null for a
            // visit not yet stored.
            Global.Default.EventSession = new EventModelSession
            {
                CustomerId = SelectedItem.CustomerID,
                EventId = SelectedItem.ID,
                EventRegister = SelectedItem.EventRegisterType,
                EventRegisterDate = DateTime.Now,
                Comment2 = SelectedItem.Comment2,
                Objective2 = SelectedItem.Objective2
            };
            // The sleep session type records which kind of screen the stored session belongs to.
            Global.Default.SleepSessionType = Constants.SESION_EDIT_EVENT;
            // Copies the flags computed so far into the new session, which starts with only the
            // texts set.
            UpdateSession();
        }

        /// <summary>
        /// Copies the texts and without-flags from the screen into the current session; called from
        /// the flag setters and commands so the session follows each change.
        /// </summary>
        private void UpdateSession()
        {
            var session = Global.Default.EventSession;
            // Before a session exists, or with no visit selected, there is nothing to update.
            if (session == null || SelectedItem == null)
                return;
            session.Comment2 = SelectedItem.Comment2;
            session.Objective2 = SelectedItem.Objective2;
            session.WithoutInventory = WithoutInventory;
            session.WithoutSamples = WithoutSamples;
            session.WithoutSignature = SelectedItem.WithoutSignature;
        }

        private void EndSession()
        {
            // The global session is cleared before the app cleanup, so it is gone even if that
            // cleanup throws.
            Global.Default.EventSession = null;
            Global.Default.SleepSessionType = null;
            // Errors from the cleanup, including a failed cast of Application.Current, are only
            // tracked so closing or saving continues.
            try
            {
                ((App)Application.Current).CleanSleepSessionObject();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("borrar sesion"));
            }
        }

        /// <summary>
        /// A plain method rather than a Command; GoBack is started without being awaited.
        /// </summary>
        public void CloseCommand()
        {
            EndSession();
            NavService.GoBack();
        }

        /// <summary>
        /// Pops to the root page without animation, discarding every page above it.
        /// </summary>
        public async Task HomeButton()
        {
            EndSession();
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }

        #endregion

        #region General information

        /// <summary>
        /// Catalog lists of the general-information section; the selected items below are entries
        /// of these lists, found in LoadData and turned back into codes at save.
        /// </summary>
        private List<UserCatalogInfo> _commentsCollection, _objectiveCollection, _accompaniedByCollection, _durationCollection, _registerTypes, _contactIn;
        private UserCatalogInfo _comment, _objective, _accompaniedBy, _minutesDuration, _eRegisterType, _contactInItem;
        private bool _accompaniedToggle;

        public List<UserCatalogInfo> CommentsCollection { get => _commentsCollection; set => Set(ref _commentsCollection, value); }
        public List<UserCatalogInfo> ObjectiveCollection { get => _objectiveCollection; set => Set(ref _objectiveCollection, value); }
        public List<UserCatalogInfo> AccompaniedByCollection { get => _accompaniedByCollection; set => Set(ref _accompaniedByCollection, value); }
        public List<UserCatalogInfo> DurationCollection { get => _durationCollection; set => Set(ref _durationCollection, value); }
        public List<UserCatalogInfo> EventRegisterTypeColeccion { get => _registerTypes; set => Set(ref _registerTypes, value); }
        public List<UserCatalogInfo> EventContactinColeccion { get => _contactIn; set => Set(ref _contactIn, value); }
        public UserCatalogInfo Comment { get => _comment; set => Set(ref _comment, value); }
        public UserCatalogInfo Objective { get => _objective; set => Set(ref _objective, value); }
        public UserCatalogInfo AccompaniedBy { get => _accompaniedBy; set => Set(ref _accompaniedBy, value); }
        public bool AccompaniedToggle { get => _accompaniedToggle; set => Set(ref _accompaniedToggle, value); }
        public UserCatalogInfo MinutesDuration { get => _minutesDuration; set => Set(ref _minutesDuration, value); }
        public UserCatalogInfo ERegisterType { get => _eRegisterType; set => Set(ref _eRegisterType, value); }
        public UserCatalogInfo ContactIn { get => _contactInItem; set => Set(ref _contactInItem, value); }

        /// <summary>
        /// Contacts of the customer that took part in the visit (EventEditMultiple), and the stored
        /// ones of a visit in progress.
        /// </summary>
        public ObservableCollection<CustomerRelationshipMultiple> CustomerRelations { get; private set; }
        /// <summary>
        /// Relations already stored for the visit; empty for a new visit, so every checked relation
        /// is saved as new.
        /// </summary>
        public List<CustomerRelationshipMultiple> DBEventMultiple { get; private set; } = new List<CustomerRelationshipMultiple>();
        public ObservableCollection<EventAccompaniedMultipleModel> AccompaniedByMultipleCollection { get; private set; }
        /// <summary>
        /// Accompanied-by rows already stored for the visit, matched by Code at save.
        /// </summary>
        public List<EventAccompaniedMultipleModel> DBAccompaniedByMultipleCollection { get; private set; } = new List<EventAccompaniedMultipleModel>();

        #endregion

        #region Promoted products

        private List<EventProductModel> _productOptions;
        private EventProductModel _selectedPromoItem, _selectedProductItem2;
        /// <summary>
        /// StartEdit and BeginEdit are opposite states of the add panel: AddPromo turns the panel
        /// on, CancelProm turns it off and clears the choice.
        /// </summary>
        private bool _startEditPromo = true, _beginEditPromo, _promoItWasEdited;
        private Command _addPromo, _savePromo, _cancelProm, _cleanPromoOrder;

        public ObservableCollection<EventProductModel> EventProductCollection { get; private set; }
        public List<EventProductModel> ProductCollectionOptions { get => _productOptions; set => Set(ref _productOptions, value); }
        public EventProductModel SelectedPromoItem { get => _selectedPromoItem; set => Set(ref _selectedPromoItem, value); }
        public bool StartEditPromo { get => _startEditPromo; set => Set(ref _startEditPromo, value); }
        public bool BeginEditPromo { get => _beginEditPromo; set => Set(ref _beginEditPromo, value); }
        public bool PromoItWasEdited { get => _promoItWasEdited; set => Set(ref _promoItWasEdited, value); }
        /// <summary>
        /// Example: three products give 3 × 75 + 60 = 285, none gives 150; SavePromo raises its
        /// change after adding a row.
        /// </summary>
        public int HeightSW => EventProductCollection.Count > 0 ? EventProductCollection.Count * 75 + 60 : 150;

        /// <summary>
        /// Choosing a promoted product opens its visual aid.
        /// </summary>
        public EventProductModel SelectedProductItem2
        {
            get => _selectedProductItem2;
            set
            {
                // Navigation runs only when the selection changes to a non-null product; the task
                // is not awaited, so the setter returns before the aid is shown.
                if (Set(ref _selectedProductItem2, value) && value != null)
                    NavigateToPromoHelper(value.ProductId).ContinueWith(t => { });
            }
        }

        public Command AddPromo => _addPromo ?? (_addPromo = new Command(() =>
        {
            StartEditPromo = false;
            BeginEditPromo = true;
        }));

        public Command CancelProm => _cancelProm ?? (_cancelProm = new Command(() =>
        {
            SelectedPromoItem = null;
            StartEditPromo = true;
            BeginEditPromo = false;
        }));

        public Command SavePromo => _savePromo ?? (_savePromo = new Command(async () =>
        {
            if (SelectedPromoItem == null)
            {
                await Dialogs.AlertAsync("Seleccione un producto", "Aviso");
                return;
            }
            // A product is accepted once per visit, compared by ProductId.
            if (EventProductCollection.Any(s => s.ProductId == SelectedPromoItem.ProductId))
            {
                await Dialogs.AlertAsync("El producto ya está registrado", "Aviso");
                return;
            }
            // The new row's Sequence follows the current count: with two products it gets 3.
            EventProductCollection.Add(new EventProductModel
            {
                ProductId = SelectedPromoItem.ProductId,
                ProductName = SelectedPromoItem.ProductName,
                Sequence = EventProductCollection.Count + 1
            });
            PromoItWasEdited = true;
            OnPropertyChanged(nameof(HeightSW));
            // Closes the add panel and clears the choice once the product is in the list.
            CancelProm.Execute(null);
        }));

        /// <summary>
        /// Puts the promoted products back in the planned order.
        /// </summary>
        public Command CleanPromoOrder => _cleanPromoOrder ?? (_cleanPromoOrder = new Command(() =>
        {
            // The sorted copy is materialised with ToList before the collection is refilled from
            // it; the modification marks and the edited flag are then cleared.
            var ordered = EventProductCollection.OrderBy(s => s.Sequence).ToList();
            Fill(EventProductCollection, ordered);
            foreach (var p in EventProductCollection)
                p.ItWasModified = false;
            PromoItWasEdited = false;
        }));

        /// <summary>
        /// Opens the visual aid of a product and records its viewing in the visit's promo-helper
        /// log, saved with the visit.
        /// </summary>
        public async Task NavigateToPromoHelper(int productId)
        {
            // Both the helper array and its detail array must be present and non-empty; only the
            // first helper entry supplies the ID and type.
            var info = new DBService().GetPromoHelper(productId);
            if (info == null || info.PromoHelperArray == null || info.PromoHelperArray.Length == 0 || info.PromoHelperDetailArray == null || info.PromoHelperDetailArray.Length == 0)
            {
                await Dialogs.AlertAsync("El producto no tiene ayuda visual descargada", "Aviso");
                return;
            }
            // For a visit without an ID, EventId is null here; ExecuteSaveCommand sets every log's
            // EventId before saving.
            var log = new EventPromoHelperLog
            {
                PromoHelperLogId = Guid.NewGuid().ToString(),
                TerritoryId = Global.Default.Sesion.TerritoryID,
                EmployeeId = Global.Default.Sesion.EmployeeID,
                TransactionDate = DateTime.Now,
                StartDate = DateTime.Now,
                EventId = SelectedItem.ID,
                CustomerId = SelectedItem.CustomerID,
                ProductId = productId,
                PromoHelperId = info.PromoHelperArray[0].PromoHelperId
            };
            // The log is added before navigation, so a viewing is recorded even if the viewer then
            // fails to open.
            _promoLogs.Add(log);
            info.PromoHelperLogId = log.PromoHelperLogId;
            info.Collection = new ObservableCollection<EventPromoHelperLog> { log };
            // The type is compared in upper case, so "pdf" and "PDF" both open the PDF viewer; any
            // other type opens the detail viewer.
            if (info.PromoHelperArray[0].PromoType.ToUpper() == "PDF")
                await NavService.NavigateTo<PromoHelperPdfViewModel, PromoHelperInfo>(info);
            else
                await NavService.NavigateTo<PromoHelperDetailViewModel, PromoHelperInfo>(info);
        }

        #endregion

        #region Samples and material

        private List<EventSampleModel> _sampleOptions;
        private List<EventMaterialModel> _materialOptions;
        private EventSampleModel _selectedSampleItem;
        private EventMaterialModel _selectedMaterialItem;
        /// <summary>
        /// Samples follow the same add-panel pair as products, plus a without-samples flag with its
        /// registered and reset states.
        /// </summary>
        private bool _startEditSample = true, _beginEditSample, _sampleItWasEdited, _enableSamples = true, _enableResetSamples, _withoutSamples, _withOutSamplesRegistered;
        private bool _startEditMaterial = true, _beginEditMaterial, _materialItWasEdited;
        private Command _addSample, _saveSample, _cancelSample, _resetSamples, _withoutSamplesCommand, _addMaterial, _saveMaterial, _cancelMaterial;

        public ObservableCollection<EventSampleModel> EventSampleCollection { get; private set; }
        public List<EventSampleModel> SampleCollectionOptions { get => _sampleOptions; set => Set(ref _sampleOptions, value); }
        public EventSampleModel SelectedSampleItem { get => _selectedSampleItem; set => Set(ref _selectedSampleItem, value); }
        public bool StartEditSample { get => _startEditSample; set => Set(ref _startEditSample, value); }
        public bool BeginEditSample { get => _beginEditSample; set => Set(ref _beginEditSample, value); }
        public bool SampleItWasEdited { get => _sampleItWasEdited; set => Set(ref _sampleItWasEdited, value); }
        public bool EnableSamples { get => _enableSamples; set => Set(ref _enableSamples, value); }
        public bool EnableResetSamples { get => _enableResetSamples; set => Set(ref _enableResetSamples, value); }
        public bool WithOutSamplesRegistered { get => _withOutSamplesRegistered; set => Set(ref _withOutSamplesRegistered, value); }
        /// <summary>
        /// Example: two samples give 200, none gives 210; SaveSample raises its change after adding
        /// a row.
        /// </summary>
        public int HeightLW => EventSampleCollection.Count > 0 ? EventSampleCollection.Count * 100 : 210;

        /// <summary>
        /// A visit without samples drops the samples registered in it.
        /// </summary>
        public bool WithoutSamples
        {
            get => _withoutSamples;
            set
            {
                // Only a real change acts: turning the flag on empties the list, and turning it
                // off does not bring the rows back, so stored samples cleared this way are sent as
                // deleted at save.
                if (Set(ref _withoutSamples, value))
                {
                    if (value)
                        EventSampleCollection.Clear();
                    UpdateSession();
                }
            }
        }

        /// <summary>
        /// Only copies the current flags into the session; it changes no flag itself.
        /// </summary>
        public Command WithoutSamplesCommand => _withoutSamplesCommand ?? (_withoutSamplesCommand = new Command(UpdateSession));

        /// <summary>
        /// Lifts the without-samples mark, re-enables sample capture and counts as an edit.
        /// </summary>
        public Command ResetSamplesCommand => _resetSamples ?? (_resetSamples = new Command(() =>
        {
            WithoutSamples = false;
            WithOutSamplesRegistered = false;
            EnableSamples = true;
            EnableResetSamples = false;
            SampleItWasEdited = true;
        }));

        public Command AddSample => _addSample ?? (_addSample = new Command(() =>
        {
            StartEditSample = false;
            BeginEditSample = true;
        }));

        public Command CancelSample => _cancelSample ?? (_cancelSample = new Command(() =>
        {
            SelectedSampleItem = null;
            StartEditSample = true;
            BeginEditSample = false;
        }));

        public Command SaveSample => _saveSample ?? (_saveSample = new Command(async () =>
        {
            // AddOption shows the notice and returns false when the sample is refused, so the
            // panel stays open.
            if (!await AddOption(SelectedSampleItem, EventSampleCollection, "Seleccione una muestra", "No tiene existencia de la muestra seleccionada", "La muestra ya está registrada"))
                return;
            SampleItWasEdited = true;
            OnPropertyChanged(nameof(HeightLW));
            CancelSample.Execute(null);
        }));

        public ObservableCollection<EventMaterialModel> EventMaterialCollection { get; private set; }
        public List<EventMaterialModel> MaterialCollectionOptions { get => _materialOptions; set => Set(ref _materialOptions, value); }
        public EventMaterialModel SelectedMaterialItem { get => _selectedMaterialItem; set => Set(ref _selectedMaterialItem, value); }
        public bool StartEditMaterial { get => _startEditMaterial; set => Set(ref _startEditMaterial, value); }
        public bool BeginEditMaterial { get => _beginEditMaterial; set => Set(ref _beginEditMaterial, value); }
        public bool MaterialItWasEdited { get => _materialItWasEdited; set => Set(ref _materialItWasEdited, value); }

        public Command AddMaterial => _addMaterial ?? (_addMaterial = new Command(() =>
        {
            StartEditMaterial = false;
            BeginEditMaterial = true;
        }));

        public Command CancelMaterial => _cancelMaterial ?? (_cancelMaterial = new Command(() =>
        {
            SelectedMaterialItem = null;
            StartEditMaterial = true;
            BeginEditMaterial = false;
        }));

        public Command SaveMaterial => _saveMaterial ?? (_saveMaterial = new Command(async () =>
        {
            if (!await AddOption(SelectedMaterialItem, EventMaterialCollection, "Seleccione un material", "No tiene existencia del material seleccionado", "El material ya está registrado"))
                return;
            MaterialItWasEdited = true;
            CancelMaterial.Execute(null);
        }));

        /// <summary>
        /// Adds the chosen sample or material with quantity 1; refused with the given notice when none is chosen,
        /// it has no stock or it is already in the visit.
        /// </summary>
        private async Task<bool> AddOption<T>(T option, ObservableCollection<T> list, string noOption, string noStock, string already) where T : EventSampleModel, new()
        {
            // Checks run in this order: no choice, then no stock, then duplicate; a duplicate
            // product with Available 0 therefore gets the no-stock notice.
            string refused = option == null ? noOption : option.Available <= 0 ? noStock : list.Any(s => s.ProductId == option.ProductId) ? already : null;
            if (refused != null)
            {
                await Dialogs.AlertAsync(refused, "Aviso");
                return false;
            }
            // The new row starts at quantity 1 and copies Available from the option, which
            // Validate later compares with the quantity.
            list.Add(new T { ProductId = option.ProductId, ProductName = option.ProductName, Quantity = 1, Quantity2 = "1", Available = option.Available, IsEditableScreen = true });
            return true;
        }

        #endregion

        #region Notes

        private EventNoteModel _selectedNoteItem;
        private string _tTitle, _stTitle, _pTitle, _nTitle;
        /// <summary>
        /// All three note fields start visible; SetNote may hide them.
        /// </summary>
        private bool _tVisible = true, _stVisible = true, _pVisible = true;
        private ICommand _tapEventNote;

        public string TTitle { get => _tTitle; set => Set(ref _tTitle, value); }
        public string STTitle { get => _stTitle; set => Set(ref _stTitle, value); }
        public string PTitle { get => _pTitle; set => Set(ref _pTitle, value); }
        public string NTitle { get => _nTitle; set => Set(ref _nTitle, value); }
        public bool TVisible { get => _tVisible; set => Set(ref _tVisible, value); }
        public bool STVisible { get => _stVisible; set => Set(ref _stVisible, value); }
        public bool PVisible { get => _pVisible; set => Set(ref _pVisible, value); }
        /// <summary>
        /// The note type counts as required exactly when its field is visible.
        /// </summary>
        protected override bool NoteTypeRequired => TVisible;

        /// <summary>
        /// Labels and visibility of the note fields from the EVNOT configuration rows.
        /// </summary>
        public void SetNote()
        {
            // Rows apply when they are EVNOT field rows for this sales force (or none) and for the
            // visit's customer type or ALL; a later matching row for the same field overwrites an
            // earlier one. CrmConfig must already be set by Init.
            foreach (var item in CrmConfig.Where(x => x.CrmSection == Constants.CRM_EVENT_REGISTER_NOTES && x.CrmType == Constants.CRM_FIELD && (x.SalesForceId == null || x.SalesForceId == Global.Default.Sesion.SalesForceId) && (x.CustomerType == SelectedItem.CustomerType || x.CustomerType == "ALL")))
            {
                switch (item.CrmField)
                {
                    case "TYPE": TTitle = item.Label; TVisible = item.Visible; break;
                    case "STPE": STTitle = item.Label; STVisible = item.Visible; break;
                    case "PROD": PTitle = item.Label; PVisible = item.Visible; break;
                    // The note field only gets its label; its visibility is not configurable here.
                    case "NOTE": NTitle = item.Label; break;
                }
            }
            // A visible subtype forces the type visible: TYPE hidden with STPE shown ends with
            // both shown.
            if (!TVisible && STVisible)
            {
                TVisible = true;
            }
        }

        /// <summary>
        /// The e-mail section reuses the notes: the visit is marked to be e-mailed with them.
        /// </summary>
        public void EnvioEmail()
        {
            // Marks the visit to be e-mailed, then applies the same note configuration as the
            // notes section.
            SelectedItem.SendMail = true;
            SetNote();
        }

        /// <summary>
        /// In the single-list notes section a note is edited on the note page.
        /// </summary>
        public EventNoteModel SelectedNoteItem
        {
            get => _selectedNoteItem;
            set
            {
                if (Set(ref _selectedNoteItem, value) && value != null)
                {
                    // Only the chosen note is left editable before the note page opens with the
                    // whole collection.
                    foreach (var n in EventNoteCollection)
                        n.IsEditable = n == value;
                    TapEventNote.Execute(null);
                }
            }
        }

        public ICommand TapEventNote => _tapEventNote ?? (_tapEventNote = new Command(async () =>
        {
            await NavService.NavigateTo<EventNoteViewModel, ObservableCollection<EventNoteModel>>(EventNoteCollection);
        }));

        #endregion

        #region Photos

        private List<UserCatalogInfo> _imageTypes;
        private UserCatalogInfo _selectedImageType;
        private EventImage _selectedImageItem;
        private string _selectedImageNote;
        private ImageSource _tempPhoto;
        private bool _startEditImage = true, _beginEditImage, _canSubmitPhoto, _imageItWasEdited;
        private Command _addImage, _addingImage, _saveImage, _cancelImage;

        public ObservableCollection<EventImage> EventImageCollection { get; private set; }
        public List<UserCatalogInfo> ImageTypeCollection { get => _imageTypes; set => Set(ref _imageTypes, value); }
        public UserCatalogInfo SelectedImageType { get => _selectedImageType; set => Set(ref _selectedImageType, value); }
        public string SelectedImageNote { get => _selectedImageNote; set => Set(ref _selectedImageNote, value); }
        public ImageSource TempPhoto { get => _tempPhoto; set => Set(ref _tempPhoto, value); }
        public bool StartEditImage { get => _startEditImage; set => Set(ref _startEditImage, value); }
        public bool BeginEditImage { get => _beginEditImage; set => Set(ref _beginEditImage, value); }
        public bool CanSubmitPhoto { get => _canSubmitPhoto; set => Set(ref _canSubmitPhoto, value); }
        public bool ImageItWasEdited { get => _imageItWasEdited; set => Set(ref _imageItWasEdited, value); }
        /// <summary>
        /// Example: one photo gives 105, two give 185, three would give 265 and are capped at 225;
        /// none gives 30.
        /// </summary>
        public int photoeight => EventImageCollection.Count > 0 ? Math.Min(EventImageCollection.Count * 80 + 25, 225) : 30;

        /// <summary>
        /// Choosing a photo shows it full size.
        /// </summary>
        public EventImage SelectedImageItem
        {
            get => _selectedImageItem;
            set
            {
                // Opens the photo only when the selection changes to a non-null item; the
                // navigation is not awaited.
                if (Set(ref _selectedImageItem, value) && value != null)
                    NavService.NavigateTo<EventDisplayImageViewModel, EventImage>(value);
            }
        }

        /// <summary>
        /// Reports (once) that the last photo was saved, so the photo section can close.
        /// </summary>
        public bool CanClickColse()
        {
            // Read-and-clear: after one true, later calls return false until SaveImage stores
            // another photo.
            var valid = _validImage;
            _validImage = false;
            return valid;
        }

        public Command AddImage => _addImage ?? (_addImage = new Command(() =>
        {
            StartEditImage = false;
            BeginEditImage = true;
            // The camera frame (tempImage) shows while a photo can be taken; tapping it opens the camera.
            CanSubmitPhoto = true;
        }));

        public Command AddingImage => _addingImage ?? (_addingImage = new Command(async () =>
        {
            // A cancelled capture returns null and leaves the pending photo as it was.
            var file = await MediaPicker.CapturePhotoAsync();
            if (file == null)
                return;
            using (var stream = await file.OpenReadAsync())
            using (var memory = new MemoryStream())
            {
                await stream.CopyToAsync(memory);
                _tempPhotoBytes = memory.ToArray();
            }
            // The local copy keeps the image source on these bytes even after _tempPhotoBytes is
            // cleared or replaced; each read of the source gets a new stream.
            var bytes = _tempPhotoBytes;
            TempPhoto = ImageSource.FromStream(() => new MemoryStream(bytes));
            CanSubmitPhoto = true;
        }));

        public Command CancelImage => _cancelImage ?? (_cancelImage = new Command(ClearImage));

        private void ClearImage()
        {
            // Drops the pending photo and its type and note and closes the panel; used by
            // CancelImage and after each saved photo.
            _tempPhotoBytes = null;
            TempPhoto = null;
            CanSubmitPhoto = false;
            SelectedImageType = null;
            SelectedImageNote = "";
            StartEditImage = true;
            BeginEditImage = false;
        }

        public Command SaveImage => _saveImage ?? (_saveImage = new Command(async () =>
        {
            // Both a taken photo and a chosen type are required; the note may stay empty.
            if (_tempPhotoBytes == null || SelectedImageType == null)
            {
                await Dialogs.AlertAsync("Tome la foto y seleccione su tipo", "Aviso");
                return;
            }
            EventImageCollection.Add(new EventImage
            {
                EventId = SelectedItem.ID,
                CustomerId = SelectedItem.CustomerID,
                Image = _tempPhotoBytes,
                Note = SelectedImageNote.ToCleanString(),
                EventImageType = SelectedImageType.Code,
                EventImageTypeDescription = SelectedImageType.Description
            });
            ImageItWasEdited = true;
            // Lets CanClickColse report the save once; ClearImage then resets the panel.
            _validImage = true;
            OnPropertyChanged(nameof(photoeight));
            ClearImage();
        }));

        #endregion

        #region Signature

        private bool _signItWasEdited, _enableSign = true, _enableResetSign, _withSignatureRegistered, _withOutSignatureRegistered;
        private Command _resetSign, _withoutSignature, _tapFirma;

        public bool SignItWasEdited { get => _signItWasEdited; set => Set(ref _signItWasEdited, value); }
        public bool EnableSign { get => _enableSign; set => Set(ref _enableSign, value); }
        public bool EnableResetSign { get => _enableResetSign; set => Set(ref _enableResetSign, value); }
        public bool WithSignatureRegistered { get => _withSignatureRegistered; set => Set(ref _withSignatureRegistered, value); }
        public bool WithOutSignatureRegistered { get => _withOutSignatureRegistered; set => Set(ref _withOutSignatureRegistered, value); }

        /// <summary>
        /// Signed gives WithSignatureRegistered and reset enabled with signing off; without
        /// signature gives reset enabled with signing off; neither enables signing with reset off.
        /// </summary>
        private void SetSignatureState(bool without)
        {
            SelectedItem.WithoutSignature = without;
            WithSignatureRegistered = SelectedItem.Signature != null;
            WithOutSignatureRegistered = without;
            EnableSign = !without && SelectedItem.Signature == null;
            EnableResetSign = without || SelectedItem.Signature != null;
            UpdateSession();
        }

        public Command WithoutSignatureCommand => _withoutSignature ?? (_withoutSignature = new Command(() =>
        {
            // A visit that already has a signature cannot be marked as without signature; the
            // signature must be reset first.
            if (WithSignatureRegistered)
                return;
            SetSignatureState(true);
            SignItWasEdited = true;
        }));

        public Command ResetSignCommand => _resetSign ?? (_resetSign = new Command(() =>
        {
            // Clearing the signature and the without mark together makes signing possible again.
            SelectedItem.Signature = null;
            SetSignatureState(false);
            SignItWasEdited = true;
        }));

        /// <summary>
        /// The customer signs the visit. This build has no drawing pad: the signature is the
        /// customer's confirmation, stored as the signed text with its time.
        /// </summary>
        public Command tapCommand_img_firma => _tapFirma ?? (_tapFirma = new Command(async () =>
        {
            // Nothing happens while signing is disabled, that is, once the visit is signed or
            // marked without signature.
            if (!EnableSign)
                return;
            // Empty name parts are skipped, so the name has single spaces between the parts that
            // exist.
            var name = string.Join(" ", new[] { SelectedItem.Name1, SelectedItem.Name2, SelectedItem.Name3, SelectedItem.Name4 }.Where(s => !string.IsNullOrEmpty(s)));
            if (!await Dialogs.ConfirmAsync("¿" + name + " firma de conformidad la visita?", "Firma", "Firmar", "Cancelar"))
                return;
            // The stored bytes are the UTF-8 text of the name, a bar and the local time in the
            // sortable "s" format.
            SelectedItem.Signature = Encoding.UTF8.GetBytes(name + "|" + DateTime.Now.ToString("s"));
            SetSignatureState(false);
            SignItWasEdited = true;
        }));

        #endregion

        #region Inventory

        /// <summary>
        /// Inventory uses the same enable, reset and registered flag pairs as samples, plus the
        /// visibility and label of its without option.
        /// </summary>
        private bool _enableInventory = true, _enableResetInventory, _inventoryItWasEdited, _withoutInventory, _withInventoryRegistered, _withOutInventoryRegistered, _withoutInventoryIsVisble;
        private string _withoutInventoryLabel = "Sin inventario";
        private Command _resetInventory, _withoutInventoryCommand;

        public ObservableCollection<EventInventoryModel> EventInventoryCollection { get; private set; }
        public bool EnableInventory { get => _enableInventory; set => Set(ref _enableInventory, value); }
        public bool EnableResetInventory { get => _enableResetInventory; set => Set(ref _enableResetInventory, value); }
        public bool InventoryItWasEdited { get => _inventoryItWasEdited; set => Set(ref _inventoryItWasEdited, value); }
        public bool WithInventoryRegistered { get => _withInventoryRegistered; set => Set(ref _withInventoryRegistered, value); }
        public bool WithOutInventoryRegistered { get => _withOutInventoryRegistered; set => Set(ref _withOutInventoryRegistered, value); }
        public bool WithoutInventoryIsVisble { get => _withoutInventoryIsVisble; set => Set(ref _withoutInventoryIsVisble, value); }
        public string WithoutInventoryLabel { get => _withoutInventoryLabel; set => Set(ref _withoutInventoryLabel, value); }

        public bool WithoutInventory
        {
            get => _withoutInventory;
            set
            {
                // Unlike WithoutSamples, turning this on keeps the captured inventory values in
                // the collection.
                if (Set(ref _withoutInventory, value))
                    UpdateSession();
            }
        }

        public Command WithoutInventoryCommand => _withoutInventoryCommand ?? (_withoutInventoryCommand = new Command(UpdateSession));

        public Command ResetInventoryCommand => _resetInventory ?? (_resetInventory = new Command(() =>
        {
            WithoutInventory = false;
            WithOutInventoryRegistered = false;
            // After the reset, the registered state depends on whether any product already has a
            // captured value.
            WithInventoryRegistered = EventInventoryCollection.Any(s => s.Inventory.HasValue);
            EnableInventory = true;
            EnableResetInventory = false;
            InventoryItWasEdited = true;
        }));

        /// <summary>
        /// Opens the inventory capture of the customer's products.
        /// </summary>
        public async void TapEventInventoryHandler(string title)
        {
            // Capture is blocked while inventory is disabled and when no product is configured for
            // it.
            if (!EnableInventory)
                return;
            if (EventInventoryCollection.Count == 0)
            {
                await Dialogs.AlertAsync("No hay productos configurados para el inventario", "Información");
                return;
            }
            await NavService.NavigateTo<EventInventoryListViewModel, ObservableCollection<EventInventoryModel>, string>(EventInventoryCollection, title);
        }

        /// <summary>
        /// Called by the inventory list when it closes: true when a quantity was captured there.
        /// </summary>
        public void validateinventory(bool order)
        {
            // A close without capture changes nothing; a capture lifts any without-inventory mark
            // and its reset, and the setter updates the session.
            if (!order)
                return;
            InventoryItWasEdited = true;
            WithoutInventory = false;
            WithOutInventoryRegistered = false;
            WithInventoryRegistered = true;
            EnableResetInventory = false;
        }

        #endregion

        #region Save

        private Command _saveCommand;

        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));

        /// <summary>
        /// Collects every problem as one line, so the user sees all of them at once; an empty
        /// result means the visit can be saved.
        /// </summary>
        private async Task<string> Validate()
        {
            var errors = new StringBuilder();
            // The future-date check is skipped for check-in visits, whose date comes from the
            // check-in.
            if (!CheckInEvent && SelectedItem.RegisterDate.Date + SelectedItem.RegisterTime > DateTime.Now)
                errors.AppendLine("La fecha de registro no puede ser posterior a la actual.");
            // A null quantity counts as 0 and is refused; quantity 3 against Available 2 is
            // refused as well.
            foreach (var sample in EventSampleCollection.Where(s => (s.Quantity ?? 0) <= 0 || s.Quantity > s.Available))
                errors.AppendLine("Cantidad no válida de " + sample.ProductName + ".");
            foreach (var material in EventMaterialCollection.Where(s => (s.Quantity ?? 0) <= 0 || s.Quantity > s.Available))
                errors.AppendLine("Cantidad no válida de " + material.ProductName + ".");
            // Missing mandatory inventory is an error only while the without-inventory option is
            // visible, inventory is enabled and not marked without.
            if (EventInventoryCollection.Any(s => s.Mandatory && !s.Inventory.HasValue) && !WithoutInventory && EnableInventory && WithoutInventoryIsVisble)
                errors.AppendLine("Capture el inventario de los productos obligatorios.");
            return await Task.FromResult(errors.ToString());
        }

        private async Task ExecuteSaveCommand()
        {
            // IsBusy blocks a second save while one is running; it is set only after the dialogs,
            // so it is cleared on both the failure and the success path.
            if (IsBusy)
                return;
            var errors = await Validate();
            if (errors.Length > 0)
            {
                await Dialogs.AlertAsync(errors, "Aviso");
                return;
            }
            // The checks run in order: validation, then the base class's AskForSyncInfo, then the
            // user's confirmation; any refusal leaves the draft and session untouched.
            if (!await AskForSyncInfo())
                return;
            if (!await Dialogs.ConfirmAsync("¿Desea registrar la visita?", "Aviso", "Si", "No"))
                return;
            IsBusy = true;
            Dialogs.ShowLoading("Guardando");
            try
            {
                var item = SelectedItem;
                // Selections go back as codes, while LoadData matched comments, objective and
                // accompanied-by by description.
                item.Comments = Comment?.Code;
                item.Objective = Objective?.Code;
                item.AccompaniedByManager = AccompaniedToggle;
                // With the toggle off the accompanied-by code is NOAC whatever was chosen.
                item.AccompaniedBy = AccompaniedToggle ? AccompaniedBy?.Code : "NOAC";
                // A missing duration saves as 0 minutes.
                item.MinutesDuration = MinutesDuration != null ? MinutesDuration.Code.ToIntOrCero() : 0;
                item.ERegisterType = ERegisterType?.Code;
                item.ContactIn = ContactIn?.Code;
                item.WithoutInventory = WithoutInventory;
                item.WithoutSamples = WithoutSamples;

                // Without a location no coordinates are set and no check-out row is sent; with
                // check-in, the check-out point is recorded, and the signature point too when the
                // visit is signed.
                EventCheckInOutModel checkInOut = null;
                Coordinates gps = null;
                try
                {
                    gps = await App.GetLastKnowLocation();
                }
                catch (Exception ex)
                {
                    // A missing GPS reading is only tracked; the visit is still saved.
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("event check out"));
                }
                if (gps != null)
                {
                    item.Latitude = gps.Latitude;
                    item.Longitude = gps.Longitude;
                    if (CheckInEvent)
                    {
                        checkInOut = new EventCheckInOutModel { OutLatitude = gps.Latitude, OutLongitude = gps.Longitude };
                        if (item.Signature != null)
                        {
                            checkInOut.SignatureLatitude = gps.Latitude;
                            checkInOut.SignatureLongitude = gps.Longitude;
                        }
                    }
                }

                // Sequences are renumbered to the list order: a stored product now second but
                // stored with Sequence 1 is marked edited and gets 2.
                var products = EventProductCollection.ToList();
                for (int i = 0; i < products.Count; i++)
                {
                    if (!products[i].IsNew && products[i].Sequence != i + 1)
                        products[i].IsEdited = true;
                    products[i].Sequence = i + 1;
                }
                // Stored rows missing from the current list are appended with Deleted set, so one
                // list carries kept, new and removed rows.
                products.AddRange(Removed(_dbProducts, products, p => p.ID, p => p.Deleted = true));
                var samples = EventSampleCollection.ToList();
                // Only stored rows can be marked edited, and only when their modification mark is
                // set.
                samples.ForEach(s => s.IsEdited = !s.IsNew && s.ItWasModified);
                samples.AddRange(Removed(_dbSamples, samples, s => s.ID, s => s.Deleted = true));
                var materials = EventMaterialCollection.ToList();
                materials.ForEach(s => s.IsEdited = !s.IsNew && s.ItWasModified);
                materials.AddRange(Removed(_dbMaterials, materials, s => s.ID, s => s.Deleted = true));
                var notes = EventNoteCollection.ToList();
                notes.AddRange(Removed(_dbNotes, notes, s => s.ID, s => s.Deleted = true));
                var images = EventImageCollection.ToList();
                images.AddRange(Removed(_dbImages, images, s => s.ID, s => s.Deleted = true));

                // Only changes are sent: with A and B stored, B unchecked and C newly checked, the
                // list holds B as deleted and C as new, and A is omitted.
                var multiples = new List<CustomerRelationshipMultiple>();
                foreach (var relation in CustomerRelations)
                {
                    var stored = DBEventMultiple.FirstOrDefault(s => s.RelationId == relation.RelationId);
                    if (stored == null && relation.Checked)
                        multiples.Add(new CustomerRelationshipMultiple { ID = Guid.NewGuid().ToString(), RelationId = relation.RelationId, CustomerId = relation.RelationId, MultipleType = relation.MultipleType, Checked = true, IsNew = true });
                    else if (stored != null && !relation.Checked)
                        multiples.Add(new CustomerRelationshipMultiple { ID = stored.ID, RelationId = stored.RelationId, Deleted = true });
                }
                var accompanied = new List<EventAccompaniedMultipleModel>();
                foreach (var acc in AccompaniedByMultipleCollection)
                {
                    var stored = DBAccompaniedByMultipleCollection.FirstOrDefault(s => s.Code == acc.Code);
                    if (stored == null && acc.Checked)
                        accompanied.Add(new EventAccompaniedMultipleModel { ID = Guid.NewGuid().ToString(), Code = acc.Code, Description = acc.Description, Checked = true, IsNew = true });
                    else if (stored != null && !acc.Checked)
                        accompanied.Add(new EventAccompaniedMultipleModel { ID = stored.ID, Code = stored.Code, Deleted = true });
                }

                // A stored visit keeps its ID; a new one gets a fresh GUID. A new log ID is drawn
                // on every save.
                string eventId = string.IsNullOrEmpty(item.ID) ? Guid.NewGuid().ToString() : item.ID;
                string logId = Guid.NewGuid().ToString();
                // Ties every visual-aid log of this session to the final visit ID, including logs
                // recorded before the visit had one.
                _promoLogs.ForEach(l => l.EventId = eventId);
                _eventRepository.SaveOrUpdateEvent(EventSearchStatus.Done, eventId, logId, item.PromotionalSpecitalty, item,
                    products, samples, materials, notes, images, EventInventoryCollection.ToList(), _promoLogs, null, checkInOut, multiples, accompanied);
                // The ID is written back only after the save returned without an exception.
                item.ID = eventId;
            }
            catch (Exception ex)
            {
                // On failure the loading indicator and busy flag are cleared and the session is
                // kept, so the draft can still be saved or resumed.
                Dialogs.HideLoading();
                IsBusy = false;
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de visita"));
                await Dialogs.AlertAsync("No fue posible registrar la visita: " + ex.Message, "Aviso");
                return;
            }
            // The session ends only after a successful save; refreshing the events page is best
            // effort, its errors are only tracked.
            EndSession();
            try
            {
                await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de visita"));
            }
            Dialogs.HideLoading();
            IsBusy = false;
            await Dialogs.AlertAsync("La visita se registró correctamente", "Información");
            // HomeButton runs EndSession again before popping to the root page.
            await HomeButton();
        }

        /// <summary>
        /// Stored rows the user removed from a list, marked to be deleted.
        /// </summary>
        private static List<T> Removed<T>(IEnumerable<T> stored, List<T> current, Func<T, string> id, Action<T> markDeleted)
        {
            // Membership is tested by ID through a set: stored IDs a, b and c against current a
            // and c return the stored row b.
            var ids = new HashSet<string>(current.Select(id));
            var removed = stored.Where(s => !ids.Contains(id(s))).ToList();
            removed.ForEach(markDeleted);
            return removed;
        }

        #endregion
    }
}
