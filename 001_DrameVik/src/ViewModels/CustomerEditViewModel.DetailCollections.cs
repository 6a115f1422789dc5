/*
 * Holds the editing state behind the customer form's detail lists and geography pickers, together
 * with the commands that change those lists in memory. Each list follows one cycle: an Add command
 * clears the editor fields and raises its BeginEdit flag, and tapping a row copies that row into
 * the same fields and marks it as being edited. The Save command then validates the fields and
 * writes them back into the tapped row or into a new model. It appends the model only if the list
 * doesn't already contain it, recomputes the list's height and closes the editor. The geography
 * pickers cascade, each level refilling the collection below it from the repository, and a
 * quick-search pick sets every level from one area id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The members of the customer form that CustomerEditPage and its templates use and the
    /// other pieces leave out: the configuration and pending validations, the lists of
    /// addresses, phones, call plans, schedules and notes with their add, edit, save and cancel
    /// commands, the geography pickers and the smart list, and the close and home actions.
    /// The lists are kept here and stored by SaveCommand.
    /// </summary>
    public partial class CustomerEditViewModel : BaseViewModel<CustomerModel>
    {
        /// <summary>
        /// While _IsEditingNote is true, _selectedCustomerNote is the note SaveNote writes into.
        /// AddNote clears it directly, so no PropertyChanged is raised.
        /// </summary>
        private CustomerNoteModel _selectedCustomerNote;
        /// <summary>
        /// _smartListLevel starts at CAT_CP, the same level as the default branch of
        /// CreateSmartList. It is passed to GetCustomerAddressH, so a picked id is read at the
        /// level the list was built for.
        /// </summary>
        private string _smartListLevel = Constants.CAT_CP;

        /// <summary>
        /// ConfigureSetions reads CrmConfig, filtered by section and customer type, so it must be
        /// filled before that method runs.
        /// </summary>
        public List<CrmConfigModel> CrmConfig { get; set; }
        public List<ValidationModel> ValidationsCustomer { get; private set; }
        /// <summary>
        /// DCTRConfig is typed object because it may hold a DCTRConfigModel, PharConfigModel or
        /// InstConfigModel, depending on the customer type. It raises no PropertyChanged when it is
        /// replaced.
        /// </summary>
        public object DCTRConfig { get; set; }
        public bool EnableVirtualCall { get; set; }

        /// <summary>
        /// CustomerPlanMode decides how the plan editor treats the day: mode 1 also requires a
        /// week, mode 2 stores the day in PlanDay, and any other value stores it in call_day.
        /// </summary>
        public int CustomerPlanMode
        {
            get { return _customerPlanMode; }
            set { _customerPlanMode = value; OnPropertyChanged(); }
        }

        public List<FieldValueModel> ParameterSection
        {
            get { return _parameterSection; }
            set { _parameterSection = value; OnPropertyChanged(); }
        }

        public ObservableCollection<CustomerParameterModel> ParameterCollection { get; private set; }

        /// <summary>
        /// Navigates back without running SaveCommand, so changes made to the lists here are not
        /// stored by this path.
        /// </summary>
        public void CloseCommand()
        {
            NavService.GoBack();
        }

        /// <summary>
        /// Init on the home page's view model finishes before PopToRootAsync runs, so that page is
        /// reinitialised before it shows again. The cast throws InvalidCastException if cuPage's
        /// BindingContext is not a CustomerHomeViewModel.
        /// </summary>
        public async Task HomeButton()
        {
            await ((CustomerHomeViewModel)((App)Application.Current).cuPage.BindingContext).Init();
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }

        #region Address

        /// <summary>
        /// SaveAddress adds every new address to both AddressCollection and
        /// ScheduleAddressCollection, so a new address can be chosen for a schedule at once.
        /// </summary>
        public ObservableCollection<CustomerAddressModel> AddressCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> StateCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> CityCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> MunicipalityCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> ColonyCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> CpCollecion { get; private set; }
        public ObservableCollection<UserCatalogInfo> BrickCollecion { get; private set; }
        public ObservableCollection<UserCatalogInfo> AddressTypeCollection { get; private set; }
        /// <summary>
        /// CpZoneCollecion holds the results of CreateSmartList and is not one level of the
        /// cascade.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> CpZoneCollecion { get; private set; }

        /// <summary>
        /// IsEdtingAddress tells SaveAddress whether to write into the tapped address or create a
        /// new one. BeginEditAddress is raised by AddAddress and by tapping a row, and lowered by
        /// save and cancel.
        /// </summary>
        public bool IsEdtingAddress
        {
            get { return _IsEditingAddress; }
            set { _IsEditingAddress = value; OnPropertyChanged(); }
        }

        public bool BeginEditAddress
        {
            get { return _BeginEditAddress; }
            set { _BeginEditAddress = value; OnPropertyChanged(); }
        }

        public string AddressLine2
        {
            get { return _addressLine2; }
            set { _addressLine2 = value; OnPropertyChanged(); }
        }

        public string AddressLine3
        {
            get { return _addressLine3; }
            set { _addressLine3 = value; OnPropertyChanged(); }
        }

        public string AddressReference
        {
            get { return _addressReference; }
            set { _addressReference = value; OnPropertyChanged(); }
        }

        public bool PrincipalAddress
        {
            get { return _principalAdddress; }
            set { _principalAdddress = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedAddressType
        {
            get { return _selectedAddressType; }
            set { _selectedAddressType = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Each level reloads the next one from its id; a placeholder (code "0") leaves it empty.
        /// </summary>
        public UserCatalogInfo SelectedState
        {
            get { return _selectedState; }
            set
            {
                // Setting the same item again returns early, so the city list isn't cleared and
                // reloaded while the picker is showing it.
                if (_selectedState == value)
                    return;
                _selectedState = value;
                OnPropertyChanged();
                // The repository method is passed as a delegate, so FillGeo does the clearing,
                // parsing and copying for every level of the cascade.
                FillGeo(CityCollection, value, _customerRepository.GetCatCity);
            }
        }

        public UserCatalogInfo SelectedCity
        {
            get { return _selectedCity; }
            set
            {
                if (_selectedCity == value)
                    return;
                _selectedCity = value;
                OnPropertyChanged();
                FillGeo(MunicipalityCollection, value, _customerRepository.GetCatMunc);
            }
        }

        public UserCatalogInfo SelectedMunicipality
        {
            get { return _selectedMunicipality; }
            set
            {
                if (_selectedMunicipality == value)
                    return;
                _selectedMunicipality = value;
                OnPropertyChanged();
                FillGeo(ColonyCollection, value, _customerRepository.GetCatColony);
            }
        }

        public UserCatalogInfo SelectedColony
        {
            get { return _selectedColony; }
            set
            {
                if (_selectedColony == value)
                    return;
                _selectedColony = value;
                OnPropertyChanged();
                FillGeo(CpCollecion, value, _customerRepository.GetCatCP);
            }
        }

        public UserCatalogInfo SelectedCP
        {
            get { return _selectedCP; }
            set
            {
                if (_selectedCP == value)
                    return;
                _selectedCP = value;
                OnPropertyChanged();
                FillGeo(BrickCollecion, value, _customerRepository.GetCatBrick);
            }
        }

        public UserCatalogInfo SelectedBrick
        {
            get { return _selectedBtick; }
            set { _selectedBtick = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// target is always cleared first, so a missing or invalid parent leaves the level empty
        /// rather than stale. A Code that doesn't parse as int is treated like the "0" placeholder.
        /// For example, a parent with Code "12" loads children(12), and each child becomes an item
        /// whose Code is its GeographyAreaId as text, which is the key the next level looks up.
        /// </summary>
        private static void FillGeo(ObservableCollection<UserCatalogInfo> target, UserCatalogInfo parent, Func<int?, List<GeoCatalog>> children)
        {
            target.Clear();
            int id;
            if (parent == null || !int.TryParse(parent.Code, out id) || id == 0)
                return;
            foreach (var item in children(id))
            {
                target.Add(new UserCatalogInfo { Code = item.GeographyAreaId.ToString(), Description = item.Description });
            }
        }

        /// <summary>
        /// Fills the quick search with the areas of one level (STATE, CITY, MUNI, ZONE or CP).
        /// </summary>
        public void CreateSmartList(string level)
        {
            List<GeoCatalog> areas;
            // Any other level, including null, falls to the default, which lists GetZonesCp at
            // level CAT_CP.
            switch (level)
            {
                case "STATE":
                    _smartListLevel = Constants.CAT_STTE;
                    areas = _customerRepository.GetAllStates();
                    break;
                case "CITY":
                    _smartListLevel = Constants.CAT_CITY;
                    areas = _customerRepository.GetAllCities();
                    break;
                case "MUNI":
                    _smartListLevel = Constants.CAT_MUNC;
                    areas = _customerRepository.GetAllMuncipalities();
                    break;
                case "ZONE":
                    _smartListLevel = Constants.CAT_ZONE;
                    areas = _customerRepository.GetCatColony();
                    break;
                default:
                    _smartListLevel = Constants.CAT_CP;
                    areas = _customerRepository.GetZonesCp();
                    break;
            }
            // Earlier results are cleared before the new ones are added, so the search never mixes
            // areas from two levels.
            CpZoneCollecion.Clear();
            foreach (var item in areas)
            {
                CpZoneCollecion.Add(new UserCatalogInfo { Code = item.GeographyAreaId.ToString(), Description = item.Description });
            }
        }

        /// <summary>
        /// An area picked in the quick search sets every level above it.
        /// </summary>
        public UserCatalogInfo SelectedCpZone
        {
            get { return _selectedCpZone; }
            set
            {
                // There is no same-value check here, unlike in the cascade setters, so picking the
                // same area again recomputes every level.
                _selectedCpZone = value;
                OnPropertyChanged();
                int id;
                if (value == null || !int.TryParse(value.Code, out id))
                    return;
                // The hierarchy is read with the level recorded by the last CreateSmartList call,
                // so an id taken from a state list is looked up as a state.
                var hierarchy = _customerRepository.GetCustomerAddressH(id, _smartListLevel);
                // Levels are set top-down because each setter refills the collection below it, so
                // by the time PickArea searches CityCollection it already holds the chosen state's
                // cities. Setting them in any other order would search lists that belong to the
                // previous selection.
                SelectedState = PickArea(StateCollection, hierarchy.State);
                SelectedCity = PickArea(CityCollection, hierarchy.City);
                SelectedMunicipality = PickArea(MunicipalityCollection, hierarchy.Municipality);
                SelectedColony = PickArea(ColonyCollection, hierarchy.Zone);
                SelectedCP = PickArea(CpCollecion, hierarchy.Cp);
                SelectedBrick = PickArea(BrickCollecion, hierarchy.Brick);
            }
        }

        /// <summary>
        /// A null area, or one whose id isn't in the collection, gives null. That clears the level
        /// and, through its setter, empties the collection below it.
        /// </summary>
        private static UserCatalogInfo PickArea(ObservableCollection<UserCatalogInfo> collection, GeoCatalog area)
        {
            if (area == null)
                return null;
            return collection.FirstOrDefault(s => s.Code == area.GeographyAreaId.ToString());
        }

        /// <summary>
        /// Tapping an address opens it for editing.
        /// </summary>
        public CustomerAddressModel SelectedAddressItem
        {
            get { return _SelectedAddressItem; }
            set
            {
                _SelectedAddressItem = value;
                OnPropertyChanged();
                if (value == null)
                    return;
                // Marks the tapped address as the one SaveAddress will overwrite in place.
                IsEdtingAddress = true;
                // The pickers are set top-down for the same reason as in SelectedCpZone: each
                // setter loads the next collection before that collection is searched. The stored
                // ids are compared as strings with the catalog Code.
                SelectedState = StateCollection.FirstOrDefault(s => s.Code == value.state_id);
                SelectedCity = CityCollection.FirstOrDefault(s => s.Code == value.city_id);
                SelectedMunicipality = MunicipalityCollection.FirstOrDefault(s => s.Code == value.municipality_id);
                SelectedColony = ColonyCollection.FirstOrDefault(s => s.Code == value.zone_id);
                SelectedCP = CpCollecion.FirstOrDefault(s => s.Code == value.cp_id);
                SelectedBrick = BrickCollecion.FirstOrDefault(s => s.Code == value.brick_id);
                SelectedAddressType = AddressTypeCollection.FirstOrDefault(s => s.Code == value.addrtype);
                AddressLine1 = value.Line1;
                AddressLine2 = value.Line2;
                AddressLine3 = value.Line3;
                AddressReference = value.Reference;
                PrincipalAddress = value.EsPrincipal;
                BeginEditAddress = true;
            }
        }

        public Command AddAddress => _AddAddress ?? (_AddAddress = new Command(() =>
        {
            IsEdtingAddress = false;
            // The backing field is cleared without the setter, so the tapped row is forgotten
            // without running the edit path again.
            _SelectedAddressItem = null;
            // Nulling the state clears CityCollection through its setter, and each later null
            // clears the collection below it whenever that level held a value.
            SelectedState = null;
            SelectedCity = null;
            SelectedMunicipality = null;
            SelectedColony = null;
            SelectedCP = null;
            SelectedBrick = null;
            SelectedAddressType = null;
            AddressLine1 = "";
            AddressLine2 = "";
            AddressLine3 = "";
            AddressReference = "";
            // The first address of a customer starts as the principal one: PrincipalAddress is
            // true only when the list is empty.
            PrincipalAddress = AddressCollection.Count == 0;
            BeginEditAddress = true;
        }));

        /// <summary>
        /// Cancel only closes the editor. Since only SaveAddress writes into the tapped address,
        /// that address keeps its earlier values.
        /// </summary>
        public Command CancelAddress => _CancelAddress ?? (_CancelAddress = new Command(() =>
        {
            IsEdtingAddress = false;
            BeginEditAddress = false;
        }));

        public Command SaveAddress => _Saveddress ?? (_Saveddress = new Command(async () =>
        {
            // Only the street line is required; every picker may be left empty.
            if (string.IsNullOrWhiteSpace(AddressLine1))
            {
                await Dialogs.AlertAsync("Capture la calle de la dirección.", "Aviso");
                return;
            }
            // When editing, the tapped object is written to directly, and because it is already in
            // AddressCollection it updates in place. A new address starts with country_id "0" and
            // active status.
            var address = IsEdtingAddress && _SelectedAddressItem != null ? _SelectedAddressItem : new CustomerAddressModel { country_id = "0", status = Constants.STATUS_ACT };
            // Each level with no selection is stored as "0" with a null description. "0" is the
            // same code FillGeo treats as having no parent.
            address.state_id = SelectedState?.Code ?? "0";
            address.StateDescription = SelectedState?.Description;
            address.city_id = SelectedCity?.Code ?? "0";
            address.CityDescription = SelectedCity?.Description;
            address.municipality_id = SelectedMunicipality?.Code ?? "0";
            address.MunicipalityDescription = SelectedMunicipality?.Description;
            address.zone_id = SelectedColony?.Code ?? "0";
            address.ZoneDescription = SelectedColony?.Description;
            address.Colonia = SelectedColony?.Description;
            address.cp_id = SelectedCP?.Code ?? "0";
            address.CPDescription = SelectedCP?.Description;
            address.brick_id = SelectedBrick?.Code ?? "0";
            address.BrickDescription = SelectedBrick?.Description;
            address.Line1 = AddressLine1.ToCleanString();
            address.Line2 = AddressLine2.ToCleanString();
            address.Line3 = AddressLine3.ToCleanString();
            address.Reference = AddressReference.ToCleanString();
            address.addrtype = SelectedAddressType?.Code;
            address.TipoDescripcion = SelectedAddressType?.Description;
            address.AddressTypeDescription = SelectedAddressType?.Description;
            // FullDescripcion is read only after every field above has been written, so the stored
            // description matches the values just saved.
            address.AddressDescription = address.FullDescripcion;
            // IsEdited is set to the inverse of IsNew at the moment of saving.
            address.IsEdited = !address.IsNew;
            // Only a principal address clears the flag on the others, so saving a non-principal
            // address changes no other row.
            if (PrincipalAddress)
            {
                foreach (var item in AddressCollection)
                {
                    item.EsPrincipal = false;
                }
            }
            address.EsPrincipal = PrincipalAddress;
            // Contains stops the tapped address from being added twice, since an edited address is
            // already in the list.
            if (!AddressCollection.Contains(address))
            {
                AddressCollection.Add(address);
                ScheduleAddressCollection.Add(address);
            }
            // The height grows by 75 per address plus 20, capped at 300: 3 addresses give 245, and
            // 4 or more give 300.
            heightAddres = AddressCollection.Count < 4 ? AddressCollection.Count * 75 + 20 : 300;
            IsEdtingAddress = false;
            BeginEditAddress = false;
        }));

        #endregion

        #region Phone

        public ObservableCollection<CustomerPhoneModel> PhoneCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> PhoneTypeCollection { get; private set; }

        public bool IsEditingPhone
        {
            get { return _IsEditingPhone; }
            set { _IsEditingPhone = value; OnPropertyChanged(); }
        }

        public bool BeginEditPhone
        {
            get { return _BeginEditPhone; }
            set { _BeginEditPhone = value; OnPropertyChanged(); }
        }

        public string PhoneCode
        {
            get { return _phoneCode; }
            set { _phoneCode = value; OnPropertyChanged(); }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; OnPropertyChanged(); }
        }

        public string PhoneExtension
        {
            get { return _phoneExtension; }
            set { _phoneExtension = value; OnPropertyChanged(); }
        }

        public string PhoneNote
        {
            get { return _phoneNote; }
            set { _phoneNote = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedPhoneType
        {
            get { return _selectedPhoneType; }
            set { _selectedPhoneType = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tapping a phone opens it for editing.
        /// </summary>
        public CustomerPhoneModel SelectedPhoneItem
        {
            get { return _SelectedPhoneItem; }
            set
            {
                _SelectedPhoneItem = value;
                OnPropertyChanged();
                if (value == null)
                    return;
                IsEditingPhone = true;
                PhoneCode = value.Code;
                PhoneNumber = value.Number;
                PhoneExtension = value.extension;
                PhoneNote = value.notes;
                // A phone type code missing from PhoneTypeCollection leaves the picker null, and
                // SavePhone then refuses to save until a type is chosen.
                SelectedPhoneType = PhoneTypeCollection.FirstOrDefault(s => s.Code == value.phone_type);
                BeginEditPhone = true;
            }
        }

        public Command AddPhone => _AddPhone ?? (_AddPhone = new Command(() =>
        {
            IsEditingPhone = false;
            // The backing field is cleared without the setter, so a new phone is created on save
            // instead of overwriting the tapped one.
            _SelectedPhoneItem = null;
            PhoneCode = "";
            PhoneNumber = "";
            PhoneExtension = "";
            PhoneNote = "";
            SelectedPhoneType = null;
            BeginEditPhone = true;
        }));

        public Command CancelPhone => _CancelPhone ?? (_CancelPhone = new Command(() =>
        {
            IsEditingPhone = false;
            BeginEditPhone = false;
        }));

        /// <summary>
        /// The number must have between LATAMCODEMin and LATAMCODE digits.
        /// </summary>
        public Command SavePhone => _SavePhone ?? (_SavePhone = new Command(async () =>
        {
            // The number is trimmed before the checks, so surrounding spaces are allowed, but an
            // inner space or dash fails the digit test. For example, " 5512345678 " passes when 10
            // lies within the range, while "55-1234-5678" fails.
            string number = (PhoneNumber ?? "").Trim();
            if (SelectedPhoneType == null || number.Length < LATAMCODEMin || number.Length > LATAMCODE || !number.All(char.IsDigit))
            {
                await Dialogs.AlertAsync(string.Format("Seleccione el tipo y capture un número de {0} a {1} dígitos.", LATAMCODEMin, LATAMCODE), "Aviso");
                return;
            }
            // When editing, the tapped phone is changed in place; a new phone starts with active
            // status.
            var phone = IsEditingPhone && _SelectedPhoneItem != null ? _SelectedPhoneItem : new CustomerPhoneModel { status = Constants.STATUS_ACT };
            // Code and extension are only trimmed and not validated, so either may be empty.
            phone.Code = (PhoneCode ?? "").Trim();
            phone.Number = number;
            phone.extension = (PhoneExtension ?? "").Trim();
            phone.notes = PhoneNote.ToCleanString();
            phone.phone_type = SelectedPhoneType.Code;
            phone.TipoDescripcion = SelectedPhoneType.Description;
            // Line1 is read only after every field above has been written.
            phone.PhoneDescription = phone.Line1;
            phone.IsEdited = !phone.IsNew;
            if (!PhoneCollection.Contains(phone))
            {
                PhoneCollection.Add(phone);
            }
            // The height grows by 90 per phone plus 30, capped at 300: 2 phones give 210, and 3 or
            // more give 300.
            heightphone = PhoneCollection.Count < 4 ? PhoneCollection.Count * 90 + 30 : 300;
            IsEditingPhone = false;
            BeginEditPhone = false;
        }));

        #endregion

        #region Plan

        /// <summary>
        /// Replacing PlanCollection raises PropertyChanged, so bound lists follow a newly assigned
        /// collection.
        /// </summary>
        public ObservableCollection<CustomerPlanModel> PlanCollection
        {
            get { return _planCollection; }
            private set { _planCollection = value; OnPropertyChanged(); }
        }

        public ObservableCollection<SystemCatalogInfo> PlanWeekCollection { get; private set; }
        public ObservableCollection<SystemCatalogInfo> PlanDayCollection { get; private set; }
        public ObservableCollection<SystemCatalogInfo> PlanHourCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> PlanContactEventCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> PlanVirtualCallCollection { get; private set; }

        public bool EnableVc
        {
            get { return _enablVc; }
            set { _enablVc = value; OnPropertyChanged(); }
        }

        public bool BeginEditPlan
        {
            get { return _BeginEditPlan; }
            set { _BeginEditPlan = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedPlanWeek
        {
            get { return _selectedPlanWeek; }
            set { _selectedPlanWeek = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedPlanDay
        {
            get { return _selectedPlanDay; }
            set { _selectedPlanDay = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedPlanHour
        {
            get { return _selectedPlanHour; }
            set { _selectedPlanHour = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedPlanContactEvent
        {
            get { return _selectedPlanContactEvent; }
            set { _selectedPlanContactEvent = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedVirtualcallEvent
        {
            get { return _selectedvirtualcallEvent; }
            set { _selectedvirtualcallEvent = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tapping a call plan opens it for editing.
        /// </summary>
        public CustomerPlanModel SelectedPlanItem
        {
            get { return _SelectedPlanItem; }
            set
            {
                _SelectedPlanItem = value;
                OnPropertyChanged();
                if (value == null)
                    return;
                // Plans have no bindable editing flag; the backing field alone tells SavePlan to
                // overwrite this plan.
                _IsEditingPlan = true;
                SelectedPlanWeek = PlanWeekCollection.FirstOrDefault(s => s.Code == value.call_week);
                // In mode 2 the picker is matched against PlanDay, and in other modes against
                // call_day, the same field SavePlan writes the day into.
                SelectedPlanDay = PlanDayCollection.FirstOrDefault(s => s.Code == (CustomerPlanMode == 2 ? value.PlanDay : value.call_day));
                SelectedPlanHour = PlanHourCollection.FirstOrDefault(s => s.Code == value.call_hour);
                SelectedPlanContactEvent = PlanContactEventCollection.FirstOrDefault(s => s.Code == value.event_contact);
                // The stored VirtualCall code is tried first. If it matches nothing, a plan whose
                // PlanVirtualCall is true selects the entry coded "Yes" or "1", and otherwise the
                // picker stays null.
                SelectedVirtualcallEvent = PlanContactEventCollection.FirstOrDefault(s => s.Code == value.VirtualCall)
                    ?? (value.PlanVirtualCall ? PlanContactEventCollection.FirstOrDefault(s => s.Code == "Yes" || s.Code == "1") : null);
                BeginEditPlan = true;
            }
        }

        public Command AddPlan => _AddPlan ?? (_AddPlan = new Command(() =>
        {
            _IsEditingPlan = false;
            _SelectedPlanItem = null;
            SelectedPlanWeek = null;
            SelectedPlanDay = null;
            SelectedPlanHour = null;
            SelectedPlanContactEvent = null;
            SelectedVirtualcallEvent = null;
            BeginEditPlan = true;
        }));

        public Command CancelPlan => _CancelPlan ?? (_CancelPlan = new Command(() =>
        {
            _IsEditingPlan = false;
            BeginEditPlan = false;
        }));

        /// <summary>
        /// Mode 1 (CustomerPlanEdit) plans by week and weekday; the other modes (CustomerPlanEdit2)
        /// by day only, mode 2 with the day of the cycle.
        /// </summary>
        public Command SavePlan => _SavePlan ?? (_SavePlan = new Command(async () =>
        {
            // Every mode needs a day, and mode 1 also needs a week; hour, contact event and
            // virtual call are optional.
            if (SelectedPlanDay == null || (CustomerPlanMode == 1 && SelectedPlanWeek == null))
            {
                await Dialogs.AlertAsync(CustomerPlanMode == 1 ? "Seleccione la semana y el día del plan." : "Seleccione el día del plan.", "Aviso");
                return;
            }
            // A new plan is marked IsNew and tied to SelectedItem.ID, so SelectedItem must be set.
            var plan = _IsEditingPlan && _SelectedPlanItem != null ? _SelectedPlanItem : new CustomerPlanModel { IsNew = true, CustomerId = SelectedItem.ID, status = Constants.STATUS_ACT };
            // A week is written only when one is picked, so an edited plan saved without a week
            // keeps its previous call_week.
            if (SelectedPlanWeek != null)
            {
                plan.call_week = SelectedPlanWeek.Code;
                plan.Semana = SelectedPlanWeek.Description;
            }
            // Mode 2 writes only PlanDay and leaves call_day as it was, and other modes do the
            // reverse; Dia takes the description in every mode.
            if (CustomerPlanMode == 2)
                plan.PlanDay = SelectedPlanDay.Code;
            else
                plan.call_day = SelectedPlanDay.Code;
            plan.Dia = SelectedPlanDay.Description;
            plan.call_hour = SelectedPlanHour?.Code;
            plan.Hora = SelectedPlanHour?.Description;
            plan.event_contact = SelectedPlanContactEvent?.Code;
            plan.EventContactDescription2 = SelectedPlanContactEvent?.Description;
            // When EnableVc is false, the virtual-call code is cleared even if a value was picked.
            plan.VirtualCall = EnableVc ? SelectedVirtualcallEvent?.Code : null;
            // virtualvisible is read after VirtualCall has been written.
            plan.PlanVirtualCall = plan.virtualvisible;
            plan.LineDescription = plan.Line1;
            plan.LineDescription2 = plan.Line2;
            // IsEdited is true only for plans that were not new, so a new plan keeps IsNew true
            // and IsEdited false.
            plan.IsEdited = !plan.IsNew;
            if (!PlanCollection.Contains(plan))
            {
                PlanCollection.Add(plan);
            }
            // The height grows by 90 per plan plus 10, capped at 300: 3 plans give 280, and 4 or
            // more give 300.
            Heightplan = PlanCollection.Count < 4 ? PlanCollection.Count * 90 + 10 : 300;
            _IsEditingPlan = false;
            BeginEditPlan = false;
        }));

        #endregion

        #region Schedule

        public ObservableCollection<CustomerScheduleModel> ScheduleCollection
        {
            get { return _scheduleCollection; }
            private set { _scheduleCollection = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// SaveAddress also adds each new address here, so schedules can refer to addresses not yet
        /// stored.
        /// </summary>
        public ObservableCollection<CustomerAddressModel> ScheduleAddressCollection { get; private set; }
        public ObservableCollection<SystemCatalogInfo> ScheduleDayCollection { get; private set; }
        public ObservableCollection<SystemCatalogInfo> ScheduleStartHourCollection { get; private set; }
        public ObservableCollection<SystemCatalogInfo> ScheduleEndHourCollection { get; private set; }

        public bool BeginEditSchedule
        {
            get { return _BeginEditSchedule; }
            set { _BeginEditSchedule = value; OnPropertyChanged(); }
        }

        public CustomerAddressModel SelectedScheduleAddress
        {
            get { return _SelectedScheduleAddress; }
            set { _SelectedScheduleAddress = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedScheduleDay
        {
            get { return _selectedScheduleDay; }
            set { _selectedScheduleDay = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedScheduleStarHour
        {
            get { return _selectedScheduleStarHour; }
            set { _selectedScheduleStarHour = value; OnPropertyChanged(); }
        }

        public SystemCatalogInfo SelectedScheduleEndHour
        {
            get { return _selectedScheduleEndHour; }
            set { _selectedScheduleEndHour = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tapping a schedule opens it for editing.
        /// </summary>
        public CustomerScheduleModel SelectedScheduleItem
        {
            get { return _SelectedScheduleItem; }
            set
            {
                _SelectedScheduleItem = value;
                OnPropertyChanged();
                if (value == null)
                    return;
                _IsEditingSchedule = true;
                // Addresses are matched on Address_id, falling back to InternalId when it is null.
                // This is the same key SaveSchedule stores in AddressId.
                SelectedScheduleAddress = ScheduleAddressCollection.FirstOrDefault(s => (s.Address_id ?? s.InternalId) == value.AddressId);
                SelectedScheduleDay = ScheduleDayCollection.FirstOrDefault(s => s.Code == value.BestDay);
                SelectedScheduleStarHour = ScheduleStartHourCollection.FirstOrDefault(s => s.Code == value.StartTime);
                SelectedScheduleEndHour = ScheduleEndHourCollection.FirstOrDefault(s => s.Code == value.EndTime);
                BeginEditSchedule = true;
            }
        }

        public Command AddSchedule => _AddSchedule ?? (_AddSchedule = new Command(() =>
        {
            _IsEditingSchedule = false;
            _SelectedScheduleItem = null;
            SelectedScheduleAddress = null;
            SelectedScheduleDay = null;
            SelectedScheduleStarHour = null;
            SelectedScheduleEndHour = null;
            BeginEditSchedule = true;
        }));

        public Command CancelSchedule => _CancelSchedule ?? (_CancelSchedule = new Command(() =>
        {
            _IsEditingSchedule = false;
            BeginEditSchedule = false;
        }));

        public Command SaveSchedule => _SaveSchedule ?? (_SaveSchedule = new Command(async () =>
        {
            // All four pickers are required before a schedule is saved.
            if (SelectedScheduleAddress == null || SelectedScheduleDay == null || SelectedScheduleStarHour == null || SelectedScheduleEndHour == null)
            {
                await Dialogs.AlertAsync("Seleccione la dirección, el día y el horario.", "Aviso");
                return;
            }
            // An edited schedule is changed in place, so the list shows the new values without
            // being re-added.
            var schedule = _IsEditingSchedule && _SelectedScheduleItem != null ? _SelectedScheduleItem : new CustomerScheduleModel();
            // An address with no Address_id yet is linked through its InternalId, so a schedule
            // can point at an address that so far exists only in memory.
            schedule.AddressId = SelectedScheduleAddress.Address_id ?? SelectedScheduleAddress.InternalId;
            schedule.FullAddressLine = SelectedScheduleAddress.FullDescripcion;
            schedule.BestDay = SelectedScheduleDay.Code;
            schedule.StartTime = SelectedScheduleStarHour.Code;
            schedule.EndTime = SelectedScheduleEndHour.Code;
            // The preview joins the day, start and end descriptions: for example, "Lunes", "09:00"
            // and "11:00" give "Lunes 09:00 - 11:00".
            schedule.FullDescriptionPrevio = SelectedScheduleDay.Description + " " + SelectedScheduleStarHour.Description + " - " + SelectedScheduleEndHour.Description;
            if (!ScheduleCollection.Contains(schedule))
            {
                ScheduleCollection.Add(schedule);
            }
            // The height grows by 80 per schedule plus 20, capped at 300: 3 schedules give 260,
            // and 4 or more give 300.
            heightSchedule = ScheduleCollection.Count < 4 ? ScheduleCollection.Count * 80 + 20 : 300;
            _IsEditingSchedule = false;
            BeginEditSchedule = false;
        }));

        #endregion

        #region Notes

        public ObservableCollection<CustomerNoteModel> NoteCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> NoteTypeCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> NoteSubTypeCollection { get; private set; }

        /// <summary>
        /// StartEditNote is lowered while the note editor is open and raised again when it closes,
        /// the reverse of BeginEditNote.
        /// </summary>
        public bool StartEditNote
        {
            get { return _StartEditNote; }
            set { _StartEditNote = value; OnPropertyChanged(); }
        }

        public bool BeginEditNote
        {
            get { return _BeginEditNote; }
            set { _BeginEditNote = value; OnPropertyChanged(); }
        }

        public string Note
        {
            get { return _note; }
            set { _note = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo NoteSelectedTypeItem
        {
            get { return _NoteSelectedTypeItem; }
            set
            {
                // Setting the same type again returns early, which keeps the current subtype
                // selection and its list.
                if (_NoteSelectedTypeItem == value)
                    return;
                _NoteSelectedTypeItem = value;
                OnPropertyChanged();
                // A new type always drops the subtype selection and reloads the subtypes for this
                // type and the customer's CustomerType, so SelectedItem must be set.
                NoteSelectedSubTypeItem = null;
                NoteSubTypeCollection.Clear();
                if (value != null)
                {
                    foreach (var item in _customerRepository.GetNoteSubTypeColletion(value.Code, SelectedItem.CustomerType))
                    {
                        NoteSubTypeCollection.Add(item);
                    }
                }
            }
        }

        public UserCatalogInfo NoteSelectedSubTypeItem
        {
            get { return _NoteSelectedSubTypeItem; }
            set { _NoteSelectedSubTypeItem = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tapping a note opens it for editing.
        /// </summary>
        public CustomerNoteModel SelectedNoteModel
        {
            get { return _selectedCustomerNote; }
            set
            {
                _selectedCustomerNote = value;
                OnPropertyChanged();
                if (value == null)
                    return;
                _IsEditingNote = true;
                // The type is set before the subtype because setting it reloads
                // NoteSubTypeCollection, so the subtype is then searched in the fresh list.
                NoteSelectedTypeItem = NoteTypeCollection.FirstOrDefault(s => s.Code == value.Type);
                NoteSelectedSubTypeItem = NoteSubTypeCollection.FirstOrDefault(s => s.Code == value.SubType);
                Note = value.Note;
                StartEditNote = false;
                BeginEditNote = true;
            }
        }

        public Command AddNote => _AddNote ?? (_AddNote = new Command(() =>
        {
            _IsEditingNote = false;
            _selectedCustomerNote = null;
            // Clearing the type through its setter also clears the subtype and empties its list
            // whenever a type had been picked.
            NoteSelectedTypeItem = null;
            Note = "";
            StartEditNote = false;
            BeginEditNote = true;
        }));

        public Command CancelNote => _CancelNote ?? (_CancelNote = new Command(() =>
        {
            _IsEditingNote = false;
            BeginEditNote = false;
            StartEditNote = true;
        }));

        public Command SaveNote => _SaveNote ?? (_SaveNote = new Command(async () =>
        {
            if (string.IsNullOrWhiteSpace(Note))
            {
                await Dialogs.AlertAsync("Capture la nota.", "Aviso");
                return;
            }
            // A new note gets a new GUID string as its ID, the selected customer's ID, the current
            // local time and active status. An edited note keeps its own values for these.
            var note = _IsEditingNote && _selectedCustomerNote != null ? _selectedCustomerNote : new CustomerNoteModel
            {
                ID = Guid.NewGuid().ToString(),
                CustomerId = SelectedItem.ID,
                EventDate = DateTime.Now,
                Status = Constants.STATUS_ACT
            };
            note.Type = NoteSelectedTypeItem?.Code;
            note.TypeDescription = NoteSelectedTypeItem?.Description;
            note.SubType = NoteSelectedSubTypeItem?.Code;
            note.SubTypeDescription = NoteSelectedSubTypeItem?.Description;
            // Trim strips spaces and slashes from both ends, so type "Visita" with no subtype
            // gives "Visita", a subtype alone gives just the subtype, and neither gives an empty
            // string.
            note.TypeSubTypeDescription = (note.TypeDescription + " / " + note.SubTypeDescription).Trim(' ', '/');
            note.TDescription = note.TypeSubTypeDescription;
            note.Note = Note.ToCleanString();
            if (!NoteCollection.Contains(note))
            {
                NoteCollection.Add(note);
            }
            // The note height has no cap: it is 100 per note, so 5 notes give 500.
            heigtnote = NoteCollection.Count * 100;
            _IsEditingNote = false;
            BeginEditNote = false;
            // Closes the note editor and raises StartEditNote again, as CancelNote does.
            StartEditNote = true;
        }));

        #endregion
    }
}
