/*
 * Holds the state of a customer create-or-edit screen as a partial view model over CustomerModel.
 * The constructor stores three repositories, shows the general section and the doctor section,
 * hides the rest, and creates an empty observable collection for every catalog and detail list.
 * Init must then run with a non-null entry: an empty or null ID means a new record. Init sets the
 * title, reads the CRM rules, resets the parameter section and calls LoadData. It then sizes the
 * phone, plan, schedule and address lists from their item counts, so those collections must
 * already exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public partial class CustomerEditViewModel : BaseViewModel<CustomerModel>
    {
        /// <summary>
        /// Backing field for SelectedItem, the customer being created or edited.
        /// </summary>
        CustomerModel _entry;



        #region Propiedades
        private bool _IsDoctor;








        #region Address

        /// <summary>
        /// Public field, not a property, so writes to it raise no change notification.
        /// </summary>
        public string geolvl;

        #endregion


        #endregion

        #region Propiedades

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same instance is
        /// assigned again.
        /// </summary>
        public CustomerModel SelectedItem
        {
            get => _entry;
            set
            {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }


        }

        /// <summary>
        /// Auto-property with no notification, so a binding sees a new value only when it rebinds.
        /// </summary>
        public string Mensaje { get; set; }

        public bool IsNew {
            get { return _isNew; }
            set { _isNew = value; OnPropertyChanged("IsNew"); }
        }

        public bool IsEdit {
            get { return _isEdit; }
            set { _isEdit = value; OnPropertyChanged("IsEdit"); }
        }

        /// <summary>
        /// The backing field is public, so writing _heigtnote directly skips the heigtnote
        /// notification.
        /// </summary>
        public double _heigtnote;
        public double heigtnote {
            get { return _heigtnote; }
            set { _heigtnote = value; OnPropertyChanged("heigtnote"); }
        }



        /// <summary>
        /// All five dependencies are required; navigation and analytics go to the base class, and
        /// the three repositories are kept in readonly fields.
        /// </summary>
        public CustomerEditViewModel(IDefaultRepository defaultRepository, INavService navService, IAnalyticsService analyticsService, ICustomerRepository customerRepository,IValidationRepository validationRepository) : base(navService, analyticsService)
        {
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
            _validationRepository = validationRepository;
            // Opens on the general section, with the address/phone and plan/parameter sections
            // hidden.
            GeneralIsVisible = true;
            PlanParameterIsIvisble = false;
            AddressPhoneIsVisible = false;
           
            // Of the three customer-kind panels, only the doctor panel starts visible.
            DctrIsVisible = true;
            PharIsVisible = false;
            InstIsVisible = false;
            IsDoctor = false;
            // Each list is created empty here so that Init can read the counts without a null
            // check.
            GenderCollection = new ObservableCollection<UserCatalogInfo>();
            SocialStyleCollection = new ObservableCollection<UserCatalogInfo>();
            MarketingCollection = new ObservableCollection<UserCatalogInfo>();
            SpecialtyCollection = new ObservableCollection<UserCatalogInfo>();
            SubSpecialtyCollection = new ObservableCollection<UserCatalogInfo>();
            StrategyPromoCollection = new ObservableCollection<UserCatalogInfo>();
            FrecCollection = new ObservableCollection<UserCatalogInfo>();
            AddressCollection = new ObservableCollection<CustomerAddressModel>();
            StateCollection = new ObservableCollection<UserCatalogInfo>();
            MunicipalityCollection = new ObservableCollection<UserCatalogInfo>();
            CityCollection = new ObservableCollection<UserCatalogInfo>();
            CpCollecion = new ObservableCollection<UserCatalogInfo>();
            BrickCollecion = new ObservableCollection<UserCatalogInfo>();
            ColonyCollection = new ObservableCollection<UserCatalogInfo>();
            AddressTypeCollection = new ObservableCollection<UserCatalogInfo>();
            CpZoneCollecion = new ObservableCollection<UserCatalogInfo>();
            PhoneTypeCollection = new ObservableCollection<UserCatalogInfo>();
            PhoneCollection = new ObservableCollection<CustomerPhoneModel>();
            PlanCollection = new ObservableCollection<CustomerPlanModel>();
            PlanDayCollection = new ObservableCollection<SystemCatalogInfo>();
            PlanHourCollection = new ObservableCollection<SystemCatalogInfo>();
            PlanWeekCollection = new ObservableCollection<SystemCatalogInfo>();
            PlanContactEventCollection = new ObservableCollection<UserCatalogInfo>();
            PlanVirtualCallCollection = new ObservableCollection<UserCatalogInfo>();
            ParameterCollection = new ObservableCollection<CustomerParameterModel>();
            PharTypeCollection = new ObservableCollection<UserCatalogInfo>();
            PharSubTypeCollection = new ObservableCollection<UserCatalogInfo>();
            CompanyCollection = new ObservableCollection<UserCatalogInfo>();
            ScheduleCollection = new ObservableCollection<CustomerScheduleModel>();
            ScheduleAddressCollection = new ObservableCollection<CustomerAddressModel>();
            ScheduleDayCollection = new ObservableCollection<SystemCatalogInfo>();
            ScheduleStartHourCollection = new ObservableCollection<SystemCatalogInfo>();
            ScheduleEndHourCollection = new ObservableCollection<SystemCatalogInfo>();
            NoteCollection = new ObservableCollection<CustomerNoteModel>();
            NoteTypeCollection = new ObservableCollection<UserCatalogInfo>();
            NoteSubTypeCollection = new ObservableCollection<UserCatalogInfo>();
            // Phone and address editing start off, and adding is allowed until SinDireccion is set
            // to true.
            IsEditingPhone = false;
            IsEdtingAddress = false;
            AllowAdd = true;
            // Starts as an empty list, never null.
            ValidationsCustomer = new List<ValidationModel>();
            // Initial bound values for birthvalmax and birthvalmin; each assignment raises its own
            // notification.
            birthvalmax = 80;
            birthvalmin = 25;
            // An empty title until Init replaces it with the new or edit text.
            PrevTitulo = "";
            // The backing field is already false, so the guarded setter sends no notification
            // here.
            SinDirVisible = false;

        }



        bool _isNew;
        bool _isEdit;
        #endregion

        /// <summary>
        /// Both bounds notify on every set, with no equality guard and no check that min stays
        /// below max.
        /// </summary>
        private int _birthvalmax;
        public int birthvalmax {
            get { return _birthvalmax; }
            set { _birthvalmax = value; OnPropertyChanged("birthvalmax"); }
        }
        private int _birthvalmin;
        public int birthvalmin {
            get { return _birthvalmin; }
            set { _birthvalmin = value; OnPropertyChanged("birthvalmin"); }
        }
        #region LATAM Rule
        /// <summary>
        /// As with the other public backing fields, writing these fields directly bypasses
        /// OnPropertyChanged.
        /// </summary>
        public bool _LatamRule;
        public bool LatamRule {
            get { return _LatamRule; }
            set { _LatamRule = value; OnPropertyChanged("LatamRule"); }
        }

        public int _LATAMCODE;
        public int LATAMCODE {
            get { return _LATAMCODE; }
            set { _LATAMCODE = value; OnPropertyChanged("LATAMCODE"); }
        }

        public int _LATAMCODEMin;
        public int LATAMCODEMin {
            get { return _LATAMCODEMin; }
            set { _LATAMCODEMin = value; OnPropertyChanged("LATAMCODEMin"); }
        }
        

        #endregion


        /// <summary>
        /// Notifies only on a real change, so assigning the current value raises nothing.
        /// </summary>
        private bool _allowAdd;
        public bool AllowAdd {
            get { return _allowAdd; }
            set {
                if (_allowAdd != value) {
                    _allowAdd = value;
                    OnPropertyChanged("AllowAdd");
                }
            }
        }

        /// SiN DIRECCION
        private bool _SinDireccion;
        /// <summary>
        /// Turning SinDireccion on disables AllowAdd, and turning it off enables it again. Both
        /// happen only when the value actually changes.
        /// </summary>
        public bool SinDireccion {
            get { return _SinDireccion; }
            set {
                if (_SinDireccion != value) {
                    _SinDireccion = value;
                    // AllowAdd is updated before the SinDireccion notification, so listeners to
                    // either property see the two values already consistent.
                    AllowAdd = !value;
                    OnPropertyChanged("SinDireccion");
                }
            }
        }

        /// <summary>
        /// Controls whether the no-address option is shown; like AllowAdd, it notifies only on
        /// change.
        /// </summary>
        private bool _SinDirVisible;
        public bool SinDirVisible {
            get { return _SinDirVisible; }
            set {
                if (_SinDirVisible != value) {
                    _SinDirVisible = value;

                    OnPropertyChanged("SinDirVisible");

                }


            }

        }

        /// <summary>
        /// The title shown for the screen, set by Init to "Registro" for a new record or "Editar
        /// Registro" for an existing one.
        /// </summary>
        private string _PrevTitulo;
        public string PrevTitulo {
            get { return _PrevTitulo; }
            set { _PrevTitulo = value; OnPropertyChanged("PrevTitulo"); }
        }

        private string _description;
        public string Description {
            get { return _description; }
            set { _description = value; OnPropertyChanged("Description"); }
        }

        /// <summary>
        /// A plain public field starting at 1; changing it raises no notification.
        /// </summary>
        public int CurrentSection = 1;
        /// <summary>
        /// Defaults to true and has no notification.
        /// </summary>
        public bool IsDataValidated { get; set; } = true;
        /// <summary>
        /// Starts true, unlike the other begin-edit flags, which default to false.
        /// </summary>
        private bool _StartEditNote = true;
        bool _loadFinished;
        string descripcion;


        /// <summary>
        /// The guard means that setting it to true twice notifies only once.
        /// </summary>
        public bool LoadFinished {
            get { return _loadFinished; }
            set {
                if (_loadFinished != value) {
                    _loadFinished = value;
                    OnPropertyChanged("LoadFinished");
                }
            }
        }

        /// <summary>
        /// Assigned once in the constructor and never replaced.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly IValidationRepository _validationRepository;


        /// <summary>
        /// Height values computed in Init from list counts; each set notifies its bound view.
        /// </summary>
        private int _heightphone;
        public int heightphone {
            get { return _heightphone; }
            set { _heightphone = value; OnPropertyChanged("heightphone"); }
        }

        private int _Heightplan;
        public int Heightplan {
            get { return _Heightplan; }
            set { _Heightplan = value; OnPropertyChanged("Heightplan"); }
        }

        private int _heightSchedule;
        public int heightSchedule {
            get { return _heightSchedule; }
            set { _heightSchedule = value; OnPropertyChanged("heightSchedule"); }
        }

        private int _heightAddres;
        public int heightAddres {
            get { return _heightAddres; }
            set { _heightAddres = value; OnPropertyChanged("heightAddres"); }
        }

        /// <summary>
        /// The entry must not be null, since its ID is read at once. IsNew and IsEdit are always
        /// opposites after this runs.
        /// </summary>
        public override async Task Init(CustomerModel entry)
        {
            // An ID of null or "" marks a record that does not exist yet.
            IsNew = string.IsNullOrEmpty(entry.ID);
            IsEdit = !IsNew;
            // Assigned before the rules and data load, so LoadData sees the current customer in
            // SelectedItem.
            SelectedItem = entry;

            if (IsNew)
            {
                PrevTitulo = "Registro";
            }
            else
            {
                PrevTitulo = "Editar Registro";
            }

            // The CRM rules are read again on every Init call, not cached.
            CrmConfig = _defaultRepository.GetCrmRules();
            // Replaced with a new empty list on each Init, which drops any earlier parameter
            // fields.
            ParameterSection = new List<FieldValueModel>();
            // LoadData is not awaited, and LoadFinished is set as soon as it returns.
            LoadData();
            LoadFinished = true;
            // Rows of 90 plus 10 padding: 3 phones give 3 * 90 + 10 = 280, and an empty list gives
            // 10.
            heightphone = PhoneCollection.Count() * 90 + 10;
            Heightplan = PlanCollection.Count() * 90 +10;
            // Schedule rows are 80 high, so 2 entries give 170.
            heightSchedule = ScheduleCollection.Count() * 80 +10;
            // Address rows are 75 high plus 20: 0 addresses give 20, and 2 give 170.
            heightAddres = (AddressCollection.Count * 75) + 20;
        }

        #region ==== Comandos

        #region next

        #endregion
        #region guardar datos

        #endregion

        #endregion

        #region ****** Combox Propiedades ******




        #region Address

        #region Address propedades 


        /// <summary>
        /// Text values for the extra address lines and the reference.
        /// </summary>
        private string _addressLine2;
        private string _addressLine3;
        private string _addressReference;

        

        #endregion



        #region comandos

        #region AddAddress

        /// <summary>
        /// Command fields for adding, saving and cancelling an address.
        /// </summary>
        Command _AddAddress;

        #endregion

        #region SaveCommand

        Command _Saveddress;

        #endregion
        #region CancelButton
        Command _CancelAddress;

        #endregion

        #endregion

        #endregion


        #region Address

        #region Id
        /// <summary>
        /// Flags for the address edit state and the address currently selected in the list.
        /// </summary>
        private bool _BeginEditAddress;
        #endregion
        #region ItemSelected

        private CustomerAddressModel _SelectedAddressItem;

        #endregion


        #region bind
        /// <summary>
        /// Current picker selections for the address form, from the postal zone through to the
        /// address type, plus the principal-address flag.
        /// </summary>
        private UserCatalogInfo _selectedCpZone;
        private UserCatalogInfo _selectedState;
        private UserCatalogInfo _selectedCity;
        private UserCatalogInfo _selectedMunicipality;
        private UserCatalogInfo _selectedSinDireccion;
        private UserCatalogInfo _selectedColony;
        private UserCatalogInfo _selectedCP;
        private UserCatalogInfo _selectedBtick;
        private UserCatalogInfo _selectedAddressType;
        private bool _principalAdddress;

        /// <summary>
        /// True while an address is being edited.
        /// </summary>
        private bool _IsEditingAddress;
        #endregion

        #endregion
        #endregion
        #region Phone


        #region Propedades
        /// <summary>
        /// Phone edit state, with the id, code, number, extension and note of the phone being
        /// entered.
        /// </summary>
        private bool _IsEditingPhone;

        private string _phoneId;
        private string _phoneCode;
        private string _phoneNumber;
        private string _phoneExtension;
        private string _phoneNote;
        #endregion

        #region Commands
        #region AddPhone

        /// <summary>
        /// Command fields for adding, saving and cancelling a phone, along with its begin-edit flag
        /// and selected item.
        /// </summary>
        Command _AddPhone;

        #endregion

        #region EditPhone
        private bool _BeginEditPhone;

        #endregion

        #region ItemPhoneSelected

        private CustomerPhoneModel _SelectedPhoneItem;
        #endregion

        #region SavePhone

        Command _SavePhone;

        #endregion

        #region CancelPhone
        Command _CancelPhone;

        #endregion

        #endregion

        #region Bind

        /// <summary>
        /// The phone type chosen in the phone form.
        /// </summary>
        UserCatalogInfo _selectedPhoneType;
        #endregion

        #endregion
        #region Plan

        #region Properties

        /// <summary>
        /// Plan edit state and the id of the plan being edited.
        /// </summary>
        private bool _IsEditingPlan;

        private string _planId;



        #endregion

        #region Plan Field
        /// <summary>
        /// Collection field for plan entries, kept next to the plan commands.
        /// </summary>
        private ObservableCollection<CustomerPlanModel> _planCollection;

        #endregion

        #region Commands

        #region AddPlan

        Command _AddPlan;

        #endregion

        #region EditPlan
        private bool _BeginEditPlan;

        #endregion

        #region ItemPlanSelected

        private CustomerPlanModel _SelectedPlanItem;
        #endregion

        #region SavePlan

        Command _SavePlan;

        #endregion

        #region CancelPlan
        Command _CancelPlan;

        #endregion

        #endregion

        #region Bind

        /// <summary>
        /// Week, day and hour selections come from SystemCatalogInfo lists, while contact event and
        /// virtual call come from UserCatalogInfo lists.
        /// </summary>
        SystemCatalogInfo _selectedPlanWeek;
        SystemCatalogInfo _selectedPlanDay;
        SystemCatalogInfo _selectedPlanHour;
        UserCatalogInfo _selectedPlanContactEvent;

        UserCatalogInfo _selectedvirtualcallEvent;

        /// <summary>
        /// Flag stored with the virtual-call selection.
        /// </summary>
        private bool _enablVc;
        #endregion


        #endregion

        #region Parameter

        /// <summary>
        /// Backing list for the parameter section, which Init sets to a new empty list.
        /// </summary>
        private List<FieldValueModel> _parameterSection;
        #endregion

        #region Schedule

        #region Properties


        /// <summary>
        /// Schedule edit state, the id being edited and a collection field for schedule entries.
        /// </summary>
        private bool _IsEditingSchedule;

        private string _scheduleId;

        private ObservableCollection<CustomerScheduleModel> _scheduleCollection;

        #endregion

        #region Commands

        #region AddSchedule

        /// <summary>
        /// Command fields for adding, saving and cancelling a schedule, with its begin-edit flag
        /// and selected item.
        /// </summary>
        Command _AddSchedule;

        #endregion

        #region EditSchedule
        private bool _BeginEditSchedule;

        #endregion

        #region ItemScheduleSelected

        private CustomerScheduleModel _SelectedScheduleItem;
        #endregion

        #region SaveSchedule

        Command _SaveSchedule;

        #endregion

        #region CancelSchedule
        Command _CancelSchedule;

        #endregion

        #endregion

        #region Binding

        /// <summary>
        /// Schedule form selections: an address from the customer's addresses, plus a day, start
        /// hour and end hour.
        /// </summary>
        CustomerAddressModel _SelectedScheduleAddress;

        SystemCatalogInfo _selectedScheduleDay;
        SystemCatalogInfo _selectedScheduleStarHour;
        SystemCatalogInfo _selectedScheduleEndHour;

        /// <summary>
        /// Holds a DCTRConfigModel beside the schedule bindings.
        /// </summary>
        private DCTRConfigModel _dCTRConfigModel;

        #endregion

        #endregion


        #region Notas

        #region properties


        /// <summary>
        /// Note edit state and the id of the note being edited.
        /// </summary>
        private bool _IsEditingNote;

        private string _NoteId;
        #endregion


        #region BeginEdition

        /// <summary>
        /// Begin-edit flag for notes, separate from _StartEditNote, which defaults to true.
        /// </summary>
        private bool _BeginEditNote;
        #endregion
        #region AddNote

        /// <summary>
        /// Command fields for adding, saving and cancelling a note.
        /// </summary>
        Command _AddNote;

        #endregion
        #region EditNote
        Command _SaveNote;
        #endregion


        #region ItemNoteSelected

        /// <summary>
        /// The selected note is typed as EventNoteModel, while NoteCollection holds
        /// CustomerNoteModel items.
        /// </summary>
        private EventNoteModel _SelectedNoteModel;
        #endregion
        #region CancelNote
        Command _CancelNote;

        #endregion

        #region bind

        /// <summary>
        /// Note type and subtype selections, plus the note text.
        /// </summary>
        UserCatalogInfo _NoteSelectedTypeItem;

        UserCatalogInfo _NoteSelectedSubTypeItem;
        private string _note;

        #endregion



        #endregion


        /// <summary>
        /// Integer mode value for customer plans; it defaults to 0 and the constructor does not set
        /// it.
        /// </summary>
        private int _customerPlanMode;
    }

}
