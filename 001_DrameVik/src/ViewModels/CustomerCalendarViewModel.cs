/*
 * Backs a schedule of planned customer visits. The constructor reads business rules by ID to set
 * overlap handling, tolerance, visible hour range and week view. It then loads the plan into
 * Meetings, builds a deduplicated MeetingsSearch list, and builds an action sheet of customer
 * types that re-filters the data. LoadData turns each planned customer into a one-hour Meeting
 * colored by status. SaveReorder writes a moved plan back, and SearchPlans counts other plans near
 * a time. Global flags are set before navigating to customer detail.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using DrameVik.Views;

namespace DrameVik.ViewModels
{
    public class CustomerCalendarViewModel : BaseViewModel
    {
        private readonly ICustomerRepository _customerRepository;
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;

        public bool isfiltering { get; set; }

        public int ToleranceInMinutes { get; set; }
        public EventOverlapMode OverlapMode { get; set; }
        public ObservableCollection<Meeting> Meetings { get; set; }

        string _f_icons;
        /// <summary>
        /// Holds the image file name of the filter icon. It changes to filterorange2.png once a
        /// customer type filter has been applied.
        /// </summary>
        public string f_icons { get => _f_icons; set { _f_icons = value; OnPropertyChanged(nameof(f_icons)); } }

        bool? _SeachAutoFill;
        public bool? SeachAutoFill { get => _SeachAutoFill; set { if (_SeachAutoFill != value) { _SeachAutoFill = value; OnPropertyChanged(nameof(SeachAutoFill)); } } }

        public ObservableCollection<Meeting> MeetingsSearch { get; set; }
        public List<SystemCatalogInfo> CallHours { get; set; }
        /// <summary>
        /// Default of 2; replaced by the week view rule only when that rule is positive.
        /// </summary>
        public int WeekView { get; set; } = 2;

        string descripcion;

        /// <summary>
        /// Placeholder sheet; LoadCustomerTypes replaces it with one holding an option per customer
        /// type.
        /// </summary>
        ActionSheetConfig cfg = new ActionSheetConfig().SetTitle("Tipo de Cliente");

        public CustomerCalendarViewModel(
            INavService navService,
            IAnalyticsService analyticsService,
            IEventRepository eventRepository,
            IDefaultRepository defaultRepository,
            ICustomerRepository customerRepository) : base(navService, analyticsService)
        {
            _customerRepository = customerRepository;
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            CustomerTypes = new ObservableCollection<CrmConfigModel>();

            Meetings = new ObservableCollection<Meeting>();
            MeetingsSearch = new ObservableCollection<Meeting>();
            FilterSearchItem = new CustomerModel();
            isfiltering = false;
            ToleranceInMinutes = 15;
            OverlapMode = EventOverlapMode.Deny;
            ScheduleCellDoubleTapped = new Command<CellTappedEventArgs>(DoubleTapped);
            f_icons = "filterorange.png";
            CallHours = new List<SystemCatalogInfo>();

            //Verifica Regla
            BRuleModel operationMode = _eventRepository.GetRuleById("aa0c7624-aeb6-45a1-83bf-93990a5198ec");
            BRuleModel toleranceInMinutes = _eventRepository.GetRuleById("eee91442-9ff9-4106-a5f4-de7b35037a76");

            ToleranceInMinutes = toleranceInMinutes.Value;
            // An operation-mode rule value of 0 lets overlapping events be confirmed. Any other
            // value denies them.
            if (operationMode.Value == 0)
            {
                OverlapMode = EventOverlapMode.Confirm;
            }
            else
            {
                OverlapMode = EventOverlapMode.Deny;
            }

            /****** Horarios de Visitas, Rango horario en calendario *********/
            BRuleModel VisitStartHour = _eventRepository.GetRuleById("905a2fe6-7042-451e-9099-1d0f73514988");
            BRuleModel VisitEndHour = _eventRepository.GetRuleById("80a3bd89-aa1f-4ed2-9653-44f76ea0da52");

            // The defaults 8.5 and 19.5 remain unless the end rule value is greater than the start
            // rule value. Rule values from 25 to 99 also keep the default.
            CStartHour = 8.5D;
            CEndHour = 19.5D;
            if ((VisitEndHour.Value > VisitStartHour.Value))
            {
                //// Hora inicial 
                if (VisitStartHour.Value > 0)
                {
                    // Values 1 to 24 are taken as whole hours.
                    if ((VisitStartHour.Value < 25))
                    {
                        CStartHour = VisitStartHour.Value;
                    }
                    else if ((99 < VisitStartHour.Value & VisitStartHour.Value < 2401))
                    {
                        // Values 100 to 2400 are read as HHMM. For 1345, sHour = 13 and sMinute =
                        // 45; 45+40 = 85 truncates to 0, so 45 is kept, and 45/60 rounds to 0.75,
                        // giving 13.75. Minutes of 60 or more are zeroed, because 60+40 = 100
                        // truncates to 1.
                        int sHour = (VisitStartHour.Value - ((VisitStartHour.Value % 100))) / 100;
                        decimal sMinute = VisitStartHour.Value % 100;
                        sMinute = decimal.Truncate((sMinute + 40) / 100) > 0 ? decimal.Zero : sMinute;
                        decimal fMinute = sMinute > 0 ? Math.Round(sMinute / 60, 2) : decimal.Zero;
                        double fHour = (Double)((decimal)sHour + fMinute);
                        CStartHour = fHour;
                    }
                }
                //// Hora Final
                if (VisitEndHour.Value > 0)
                {
                    if (VisitEndHour.Value < 25)
                    {
                        CEndHour = VisitEndHour.Value;
                    }
                    else if (99 < VisitEndHour.Value & VisitEndHour.Value < 2401)
                    {
                        // Same HHMM conversion as the start hour. For 1830: 30/60 = 0.5, giving
                        // 18.5.
                        int sHour = (VisitEndHour.Value - (VisitEndHour.Value % 100)) / 100;
                        decimal sMinute = VisitEndHour.Value % 100;
                        sMinute = decimal.Truncate((sMinute + 40) / 100) > 0 ? decimal.Zero : sMinute;
                        decimal fMinute = sMinute > 0 ? Math.Round(sMinute / 60, 2) : decimal.Zero;
                        double fHour = (Double)((decimal)sHour + fMinute);
                        CEndHour = fHour;
                    }
                }

            }
            var scheduleWeekView = _eventRepository.GetRuleById("c6de2ab9-7182-4acf-bc55-ce725a1c4a77");
            if (scheduleWeekView.Value > 0)
            {
                WeekView = scheduleWeekView.Value;
            }

            CallHours = _customerRepository.GetCallHourCatalog();
            // Meetings must be filled before the search list is built below.
            LoadData();
            LoadCustomerTypes();


            // MeetingsSearch gets one meeting per distinct EventName, the first one in Meetings
            // order. A "----" entry with EventId "0" is then appended last, whether or not any
            // meetings were loaded.
            if (Meetings != null)
            {
                if (Meetings.Count > 0)
                {
                    foreach (var item in Meetings.GroupBy(s => s.EventName).Select(g => g.First()).ToList())
                    {
                        MeetingsSearch.Add(item);
                    }
                }
            }
            MeetingsSearch.Add(new Meeting
            {
                EventName = "----",
                EventId = "0"
            });
            //Rango de fechas del ciclo actual
            if (Global.Default.Sesion.CycleStartDate != null)
            {
                // The cycle dates are copied only when the session has them. Otherwise they keep
                // the DateTime default.
                CycleStartDate = Global.Default.Sesion.CycleStartDate.Value;
            }

            if (Global.Default.Sesion.CycleEndDate != null)
            {
                CycleEndDate = Global.Default.Sesion.CycleEndDate.Value;
            }

        }

        public override async Task Init()
        {
            // SingleOrDefault throws if the session holds more than one rule with this ID.
            var setting = Global.Default.Sesion.SysmteRulesConfig.Where(s => s.ID == "5fc5c968-6744-415c-9878-af6920854e85").SingleOrDefault();
            // Auto-fill is true only when the rule exists and its value is 0. A missing rule gives
            // false.
            bool createPermited = setting != null ? setting.Value == 0 : false;
            SeachAutoFill = createPermited;
            IsLoaded = true;
        }

        bool? _IsLoaded;
        public bool? IsLoaded { get => _IsLoaded; set { if (_IsLoaded != value) { _IsLoaded = value; OnPropertyChanged(nameof(IsLoaded)); } } }

        /// <summary>
        /// Carga la información de clientes segun Plan
        /// </summary>
        public void LoadData()
        {
            //Modelo de reglas
            var modePlan = _eventRepository.GetRuleById("127e2b1d-1198-4f62-99f3-a5c73588ac3d");

            // Without an active cycle nothing is queried, and Meetings keeps its previous
            // contents.
            if (ThereIsACycle)
            {
                try
                {
                    // FilterSearchItem is shared state. It carries this name text together with
                    // any CustomerType set by the type filter and the fields cleared by
                    // AllCommand.
                    FilterSearchItem.Name1 = SearchText;

                    List<CustomerModel> resCustomers = new List<CustomerModel>();
                    // A plan-mode rule value of 2 selects the by-day query. Every other value uses
                    // the plan query.
                    if (modePlan.Value == 2)
                    {
                        resCustomers = _customerRepository.GetCustomerListInPlanByDay(FilterSearchItem, null, true);
                    }
                    else
                    {
                        resCustomers = _customerRepository.GetCustomerListInPlan(FilterSearchItem, null, true);
                    }

                    // Meetings is cleared only after the query returns, so a failed query leaves
                    // the old meetings in place.
                    Meetings.Clear();
                    foreach (var customer in resCustomers)
                    {
                        var m = new Meeting();
                        bool isVirtual = customer.VirtualCall ?? false;
                        // Every meeting runs one hour from PlanInCalendarDay; only the color
                        // differs. SPLA uses the KangarooColor3 resource, NEW a fixed hex color,
                        // virtual calls black, and all others BackgroudHomeColor. Status is
                        // checked before the virtual flags, so a virtual SPLA customer keeps the
                        // SPLA color.
                        if (customer.Status == "SPLA")
                        {
                            m.From = customer.PlanInCalendarDay;
                            m.To = (customer.PlanInCalendarDay).AddHours(1);

                            m.color = (Color)Application.Current.Resources["KangarooColor3"];
                        }
                        else if (customer.Status == "NEW")
                        {
                            m.From = customer.PlanInCalendarDay;
                            m.To = (customer.PlanInCalendarDay).AddHours(1);

                            m.color = Color.FromHex("#FF6300C1");
                        }
                        else if (customer.CustomerVirtualCall || isVirtual)
                        {
                            m.From = customer.PlanInCalendarDay;
                            m.To = (customer.PlanInCalendarDay).AddHours(1);

                            m.color = Color.Black;
                        }
                        else
                        {
                            m.From = customer.PlanInCalendarDay;
                            m.To = (customer.PlanInCalendarDay).AddHours(1);

                            m.color = (Color)Application.Current.Resources["BackgroudHomeColor"];
                        }
                        // Persons use Name and entities use NameDescription4. If neither flag is
                        // set, EventName stays unset.
                        if (customer.IsAPerson)
                        {
                            m.EventName = customer.Name;
                        }
                        else if (customer.IsAEntity)
                        {
                            m.EventName = customer.NameDescription4;
                        }

                        // EventId holds the plan ID. SaveReorder looks meetings up by it, and
                        // SearchPlans excludes a plan by it.
                        m.EventId = customer.CustomerPlanId;
                        m.CustomerId = customer.ID;
                        m.EventStatus = customer.Status;
                        // True only when PlanCC is true; a null PlanCC counts as false.
                        m.EventContact = (customer.PlanCC ?? false) == true ? true : false;
                        Meetings.Add(m);
                    }

                }
                catch (Exception ex)
                {
                    foreach (var systemMessage in _defaultRepository.GetSystemMessage("ID0113", "", 0))
                    {
                        Dialogs.AlertAsync(systemMessage.Description + ex.Message);
                    }
                    // Closes any loading dialog opened by the caller, such as SearchCommand or
                    // AllCommand, because the error path returns early from their flow.
                    Dialogs.HideLoading();
                }
            }
        }

        CustomerModel _FilterSearchItem;
        public CustomerModel FilterSearchItem { get => _FilterSearchItem; set { if (_FilterSearchItem != value) { _FilterSearchItem = value; OnPropertyChanged(nameof(FilterSearchItem)); } } }

        Command _SearchCommand;
        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public Command SearchCommand => _SearchCommand ?? (_SearchCommand = new Command(() =>
        {
            Dialogs.ShowLoading("Cargandando", MaskType.Clear);
            LoadData();
            Dialogs.HideLoading();
        }));

        string _searchText;
        public string SearchText { get => _searchText; set { if (value != _searchText) { _searchText = value; OnPropertyChanged(nameof(SearchText)); } } }

        public ICommand ScheduleCellDoubleTapped { get; set; }

        private void DoubleTapped(CellTappedEventArgs args)
        {
            var monthDate = args.Datetime;

            // Taps on empty cells do nothing; only taps on an appointment open the customer.
            if (args.Appointment != null)
            {
                Meeting meeting = (Meeting)args.Appointment;

                GoToCustomer(meeting);
            }
        }

        public void GoToCustomer(Meeting meeting)
        {
            // Meetings without a CustomerId or EventStatus are ignored, which includes the "----"
            // search entry.
            if (!string.IsNullOrEmpty(meeting.CustomerId) && !string.IsNullOrEmpty(meeting.EventStatus))
            {
                var customerModel = _customerRepository.GetCustomerbyID(meeting.CustomerId);

                string updateMode = "";
                // Only the five listed customer types are copied into updateMode. Any other type,
                // or a customer that was not found, leaves it empty.
                switch (customerModel?.CustomerType)
                {
                    case "DCTR":
                        updateMode = "DCTR";
                        break;
                    case "PHAR":
                        updateMode = "PHAR";
                        break;
                    case "INST":
                        updateMode = "INST";
                        break;
                    case "NPRE":
                        updateMode = "NPRE";
                        break;
                    case "DIST":
                        updateMode = "DIST";
                        break;
                    default:
                        break;
                }

                if (customerModel != null)
                {
                    // These globals are set before navigating. ReloadCommand later resets both
                    // navigation flags to false.
                    Global.Default.Custimg = updateMode;
                    Global.Default.RefreshToCalendar = false;
                    Global.Default.ComeFromCalendar = true;
                    NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(customerModel);
                }
            }
        }

        Command _allCommand;
        public Command AllCommand => _allCommand ?? (_allCommand = new Command(() =>
        {
            // The IsBusy guard stops repeated taps. Only the name filters are cleared, so a chosen
            // CustomerType stays in effect.
            if (IsBusy)
                return;

            IsBusy = true;
            Dialogs.ShowLoading("Cargando", MaskType.Clear);
            FilterSearchItem.Name1 = null;
            FilterSearchItem.NameFilter = null;
            LoadData();
            IsBusy = false;
            Dialogs.HideLoading();
        }));

        /// <summary>
        /// Counts active plans within minutesInverval of m, leaving out the plan with the given Id.
        /// For example, m = 10:00 and 15 gives a 9:45–10:15 window. The repository result is
        /// filtered again in memory to that window before counting.
        /// </summary>
        public int SearchPlans(DateTime m, int minutesInverval, string Id)
        {
            var evModel = new CustomerModel();
            evModel.StartSearchDate = m.AddMinutes(-minutesInverval);
            evModel.EndSearchDate = m.AddMinutes(minutesInverval);
            evModel.Status = "ACTV";

            var customerOnTime = _customerRepository.GetCustomerListInPlan(evModel, null, false).ToList();
            var customerOnTimeNotThis = customerOnTime.Where(s => s.PlanInCalendarDay >= evModel.StartSearchDate && s.PlanInCalendarDay <= evModel.EndSearchDate).ToList().Where(s => s.CustomerPlanId != Id);
            return customerOnTimeNotThis.Count();
        }

        public bool SaveReorder(DateTime m, string PlanId, string CustomerId, bool isChanged, string sHour)
        {
            var modePlan = _eventRepository.GetRuleById("127e2b1d-1198-4f62-99f3-a5c73588ac3d");
            // Looks for the active plan with PlanId for this customer. If none exists, a new plan
            // is built with a fresh GUID.
            var customerBd = _customerRepository.GetCustomerPlan(CustomerId, "", "ACTV").Where(s => s.ID == PlanId).SingleOrDefault();
            CustomerPlanModel plan;

            if (customerBd != null)
            {
                plan = customerBd;
            }
            else
            {
                plan = new CustomerPlanModel() { CustomerId = CustomerId, ID = System.Guid.NewGuid().ToString() };
            }
            plan.call_hour = sHour;

            var planSave = false;
            try
            {
                // The same plan-mode rule as LoadData chooses between the by-day and regular save.
                if (modePlan.Value == 2)
                {
                    planSave = _customerRepository.SaveCustomerPlanbyDay(plan, m);
                }
                else
                {
                    planSave = _customerRepository.SaveCustomerPlan(plan, m);
                }


                // The moved meeting is recolored to BackgroudHomeColor whatever the save returned.
                // SingleOrDefault throws if two meetings share the plan ID.
                var cleanColor = Meetings.Where(s => s.EventId == plan.ID).SingleOrDefault();
                if (cleanColor != null)
                {
                    cleanColor.color = (Color)Application.Current.Resources["BackgroudHomeColor"];

                }

                // A newly created plan has no Meeting yet. Instead of updating in place, the
                // calendar view model is navigated to again and RemoveLastView is called.
                if (customerBd == null)
                {
                    NavService.NavigateTo<CustomerCalendarViewModel>();
                    NavService.RemoveLastView();
                    Dialogs.HideLoading();

                }
            }
            catch (Exception ex)
            {
                foreach (var systemMessage in _defaultRepository.GetSystemMessage("ID0114", "", 0))
                {
                    Dialogs.Alert(systemMessage.Description + ex.Message);
                }
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Plan calendar"));
            }
            // This is false when the save itself threw. It can still be true if a later step threw
            // after a successful save.
            return planSave;

        }

        /********** Rango de fechas del ciclo ********************/
        public DateTime CycleStartDate { get; set; }
        public DateTime CycleEndDate { get; set; }
        /********** Rango horario en calendario ********************/
        ///// <summary>
        ///// Hora Inicial
        ///// </summary>
        public double CStartHour { get; set; }
        ///// <summary>
        ///// Hora Final
        ///// </summary>
        public double CEndHour { get; set; }

        Command _Filtering_Customer_Type;
        public Command Filtering_Customer_Type => _Filtering_Customer_Type ?? (_Filtering_Customer_Type = new Command(() =>
        {
            string sAction = string.Empty;
            // The cancel button is set on the current sheet each time the command runs.
            cfg.SetCancel("Cancelar", null);
            Dialogs.ActionSheet(cfg);
        }));


        public ObservableCollection<CrmConfigModel> CustomerTypes { get; set; }
        private void LoadCustomerTypes()
        {
            var resCfg = _defaultRepository.GetCrmRules().Where(z => z.CrmSection == "CSTYPE" && z.Visible).OrderBy(o => o.Sort).ToList();
            CustomerTypes.Clear();
            CustomerTypes.Add(new CrmConfigModel
            {
                CustomerType = "ALL",
                Label = "Todos"
            });

            if (resCfg != null && resCfg.Count > 0)
            {
                foreach (var item in resCfg)
                {
                    CustomerTypes.Add(item);
                }
            }
            else
            {
                CustomerTypes.Add(new CrmConfigModel { CustomerType = "DCTR", Label = Constants.DCTR_DESC });
            }
            // The sheet is rebuilt from CustomerTypes. Each option's handler captures its own
            // item, since a foreach variable is fresh per iteration, and filters by that item's
            // type.
            cfg = new ActionSheetConfig().SetTitle("Tipo de Cliente");
            foreach (CrmConfigModel item in CustomerTypes)
            {
                cfg.Add(item.Label, async () =>
                {
                    await LoadDataFiltring(item.CustomerType);
                });
            }
        }

        private async Task LoadDataFiltring(string CustomerType)
        {
            if (!string.IsNullOrEmpty(CustomerType))
            {
                // The filter is applied only if AskForSyncInfo returns true. ALL maps to an empty
                // CustomerType, which means no type filter.
                if (await AskForSyncInfo())
                {
                    
                    if (CustomerType == "ALL")
                    {
                        FilterSearchItem.CustomerType = "";
                    }
                    else
                    {
                        FilterSearchItem.CustomerType = CustomerType;
                    }
                    LoadData();

                    // The icon switches even when ALL was chosen.
                    f_icons = "filterorange2.png";
                }
            }
        }

        public void CloseCommand()
        {
            NavService.GoBack();
        }
        Command _testCommand;
        public Command ReloadCommand => _testCommand ?? (_testCommand = new Command( async () =>
        {
            Dialogs.ShowLoading();
            // LoadData runs on the UI thread, as it fills the bound Meetings. Both navigation flags
            // are reset after the reload.
            await Task.Yield();
            LoadData();
            Dialogs.HideLoading();
            Global.Default.RefreshToCalendar= false;
            Global.Default.ComeFromCalendar = false;
        }));

        /// <summary>
        /// Obtiene los mensajes de view en base a la ID mandanda para mostrar su descripción.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<string> ObtenerMensajesView(string id)
        {
            // Only the last description returned is kept. If the query returns nothing, the value
            // left from an earlier call is returned, or null on the first call.
            var resultado = _defaultRepository.GetSystemMessage(id, "", 0);
            foreach (var item in resultado)
            {
                descripcion = item.Description;
            }
             return descripcion;
        }
    }
}
