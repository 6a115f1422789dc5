/*
 * Drives the screen that schedules a visit for one customer, either in person or virtual. Init
 * reads CRM labels and rule values for the customer type. The StartDate setter rebuilds two text
 * dates from the picker parts. ScheduleCommand runs Validate, which parses SelectedDate2 into
 * ScheduleDateTime and reports its outcome through the shared tst flag. A passing run posts a
 * virtual-call request when VirtEvent is set, stores the event locally, refreshes the events page
 * and goes back, then tries an online upload. Init must run before the command, because
 * SelectedItem, OverlapMode and ToleranceInMinutes come from it.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using System.Linq;

using Acr.UserDialogs;

using Xamarin.Forms;
using Plugin.Connectivity;
using DrameVik.Services;
using DrameVik.Services.Enum;
using DrameVik.Models;
using DrameVik.Repositories;
using System.Runtime.CompilerServices;


namespace DrameVik.ViewModels
{
    public class VapScheduleViewModel : BaseViewModel<CustomerModel>
    {
        #region ATTRIBUTES

        /// <summary>
        /// Picker parts in the order year, month abbreviation, day, hour, minute, as the
        /// constructor builds them and the StartDate setter reads them by index.
        /// </summary>
        ObservableCollection<Object> _startdate;
        private string _selectedDate;
        private int _MessageRule;
        private string _selectedDate2;
        private CustomerModel _entry;
        string _PrevTitulo;
        string _PrevLblBoton;
        private readonly IEventRepository _eventRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly IVirtualCallRepository _virtualCallRepository;

        #endregion

        #region Properties

        /// <summary>
        /// Set in Init from a rule value: 0 gives Confirm and any other value gives Deny. Validate
        /// uses it when a nearby meeting is found.
        /// </summary>
        public EventOverlapMode OverlapMode { get; set; }
        /// <summary>
        /// Half-width of the overlap window in minutes. A value of 0 or less skips the overlap
        /// check in Validate.
        /// </summary>
        public int ToleranceInMinutes { get; set; }
        

        public ObservableCollection<Object> StartDate
        {
            get => _startdate;

            set
            {
                _startdate = value;
                OnPropertyChanged(nameof(StartDate));
                
                // Errors while reading the parts, such as a collection with fewer than five items,
                // are swallowed, so SelectedDate and SelectedDate2 keep their previous values.
                try
                {
                    // The month part is upper-cased and mapped from English or Spanish
                    // three-letter forms to an English abbreviation. Every branch overwrites
                    // NumMes, and an unmatched month becomes empty.
                    string Mes = StartDate[1].ToString().ToUpper();
                    string NumMes = StartDate[1].ToString().ToUpper();

                    if (Mes =="JAN" || Mes == "ENE")
                    {
                        NumMes = "Jan";
                    }
                    else if (Mes == "FEB" || Mes == "FEB")
                    {
                        NumMes = "Feb";
                    }
                    else if (Mes == "MAR" || Mes == "MAR")
                    {
                        NumMes = "Mar";
                    }
                    else if (Mes == "APR" || Mes == "ABR")
                    {
                        NumMes = "Apr";
                    }
                    else if (Mes == "MAY" || Mes == "MAY")
                    {
                        NumMes = "May";
                    }
                    else if (Mes == "JUN" || Mes == "JUN")
                    {
                        NumMes = "Jun";
                    }
                    else if (Mes == "JUL" || Mes == "JUL")
                    {
                        NumMes = "Jul";
                    }
                    else if (Mes == "AGO" || Mes == "AUG")
                    {
                        NumMes = "Aug";
                    }
                    else if (Mes == "SEP" || Mes == "SET")
                    {
                        NumMes = "Sep";
                    }
                    else if (Mes == "OCT" || Mes == "OCT")
                    {
                        NumMes = "Oct";
                    }
                    else if (Mes == "NOV" || Mes == "NOV")
                    {
                        NumMes = "Nov";
                    }
                    else if (Mes == "DIC" || Mes == "DEC")
                    {
                        NumMes = "Dec";
                    }
                    else
                    {
                        NumMes = "";
                    }
                    // Example: parts Y, "abr", "05", "09", "07" give SelectedDate2 "05 Apr Y
                    // 09:07", while SelectedDate keeps the raw "abr".
                    string _date2 = StartDate[2]?.ToString()+" "+ NumMes+" "+StartDate[0]?.ToString()+" "+StartDate[3]?.ToString()+":"+StartDate[4]?.ToString();

                    // SelectedDate is only checked for emptiness in Validate; SelectedDate2 is the
                    // string that gets parsed.
                    SelectedDate = StartDate[2]?.ToString()+" "+StartDate[1]?.ToString()+" "+StartDate[0]?.ToString()+" "+StartDate[3]?.ToString()+":"+StartDate[4]?.ToString();
                    SelectedDate2 = _date2;          

                }
                catch
                {
                }
            }
        }
        public string SelectedDate { get => _selectedDate;
            set
            {
                _selectedDate = value;
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        /// <summary>
        /// Raises no change notification, unlike the other properties. Init loads it from a
        /// business rule.
        /// </summary>
        public int Messagerule
        {
            get => _MessageRule;
            set
            {
                _MessageRule = value;
            }
        }

        public string SelectedDate2
        {
            get => _selectedDate2;
            set
            {
                _selectedDate2 = value;
                OnPropertyChanged(nameof(SelectedDate2));
            }
        }
        /// <summary>
        /// The customer being scheduled, set by Init. The command copies its fields into the event
        /// and uses its ID.
        /// </summary>
        public CustomerModel SelectedItem
        {
            get => _entry;
            set
            {
                _entry = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Title and button labels from CRM rows. They stay empty until Init finds a visible
        /// matching row.
        /// </summary>
        public string PrevTitulo
        {
            get => _PrevTitulo;
            set
            {
                _PrevTitulo = value;
                OnPropertyChanged(nameof(PrevTitulo));
            }

        }
        public string PrevLblBoton
        {
            get => _PrevLblBoton;
            set
            {
                _PrevLblBoton = value;
                OnPropertyChanged(nameof(PrevLblBoton));
            }

        }
        #endregion

        #region CONTRUCTOR

        /// <summary>
        /// Repositories come from the caller, and the picker starts at the current date and time.
        /// </summary>
        public VapScheduleViewModel(
           INavService navService,
           IAnalyticsService analyticsService,
           IEventRepository eventRepository,
            ICustomerRepository customerRepository,
            IDefaultRepository defaultRepository,
            IVirtualCallRepository virtualCallRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            _customerRepository = customerRepository;
            _virtualCallRepository = virtualCallRepository;

            // This local shadows the field. The parts reach the field through the StartDate setter
            // at the end, which also fills both date strings.
            ObservableCollection<Object> _startdate = new ObservableCollection<object>();
            PrevTitulo = "";
            PrevLblBoton = "";


            _startdate.Add(DateTime.Now.Date.Year.ToString());
            // The month name in the current culture is cut to its first three letters; the setter
            // later maps it to an English abbreviation.
            _startdate.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(DateTime.Now.Date.Month).Substring(0, 3));

            // Day, hour and minute are zero-padded to two digits, so 7 becomes "07".
            if (DateTime.Now.Date.Day < 10)
            {
                _startdate.Add("0" + DateTime.Now.Date.Day.ToString());
            }
            else
            {

                _startdate.Add(DateTime.Now.Date.Day.ToString());

            }
            if (DateTime.Now.Hour < 10)
            {
                _startdate.Add("0" + DateTime.Now.Hour.ToString());
            }
            else
            {
                _startdate.Add(DateTime.Now.Hour.ToString());
            }
            if (DateTime.Now.Minute < 10)
            {
                _startdate.Add("0" + DateTime.Now.Minute.ToString());
            }
            else
            {
                _startdate.Add(DateTime.Now.Minute.ToString());
            }
            StartDate = _startdate;

        }


        #endregion

        #region Override Methods
        public List<CrmConfigModel> CrmConfig { get; set; }

        /// <summary>
        /// Reads the configuration for the entry's customer type. It must run before
        /// ScheduleCommand, which relies on SelectedItem and the overlap settings.
        /// </summary>
        public override async Task Init(CustomerModel entry)
        {
           
            CrmConfig = _defaultRepository.GetCrmRules();
            // Keeps the Titulo and LblBoton rows of the EVNTVAP section that match this customer
            // type or ALL. When several visible rows match one field, the last one in list order
            // wins.
            var ListElements = CrmConfig.Where(s => (s.CrmField == "Titulo" || s.CrmField == "LblBoton") && s.CrmSection == "EVNTVAP" && (s.CustomerType == entry.CustomerType || s.CustomerType == "ALL")).ToList();

            foreach (var row in ListElements)
            {
                if (row.CrmField == "Titulo" && row.Visible == true)
                {
                    PrevTitulo = row.Label;
                 }
                if (row.CrmField == "LblBoton" && row.Visible == true)
                {
                    PrevLblBoton = row.Label;
                }
            }
            SelectedItem = entry;

            // A rule value of 1 enables the virtual option, and any other value disables it.
            var CtmRows = _customerRepository.GetBusinessRuleById("08a1baef-ae47-4cc5-852f-0c1d23423a9d", entry.CustomerType);
            if (CtmRows.Value == 1)
            {
                EnableVirtualEvent = true;
            }
            else
            {
                EnableVirtualEvent = false;
            }



            try
            {
                // A failed lookup sets Messagerule to 0 instead of aborting Init.
                Messagerule = _customerRepository.GetBusinessRuleById("9a8a68fc-b988-4407-8289-6ebc25d72173","").Value;
            }
            catch
            {
                Messagerule = 0;
            }

          
            // Overlap mode and tolerance come from event rules, and the tolerance value is used as
            // minutes.
            var overlapMode = _eventRepository.GetRuleById("013fd694-0f41-4c81-9f22-37dd2f9c64e3", "");
            var toleranceMode = _eventRepository.GetRuleById("14f2e70e-5bda-4377-b64b-6d50af1acab2", "");

            ToleranceInMinutes = toleranceMode.Value;

            if (overlapMode.Value == 0)
            {
                OverlapMode = EventOverlapMode.Confirm;
            }
            else
            {
                OverlapMode = EventOverlapMode.Deny;
            }
        }
        #endregion

        #region COMMAND

        public void CloseCommand()
        {
            NavService.GoBack();
        }

       
        #endregion

        #region Retrieve Properties
        private bool _VisEvent;
        /// <summary>
        /// The two visit-type flags are kept exclusive: setting one to true clears the other. The
        /// equality guard stops the two setters from calling each other without end. Both flags can
        /// still be false, which Validate rejects.
        /// </summary>
        public bool VisEvent
        {
            get => _VisEvent;
            set
            {
                if (_VisEvent != value)
                {
                    _VisEvent = value;

                    if (value == true)
                    {
                        VirtEvent = false;
                    }
                    OnPropertyChanged(nameof(VisEvent));
                }
            }
        }

        private bool _VirtEvent;
        /// <summary>
        /// Mirror of VisEvent. True marks the visit as virtual, which makes ScheduleCommand send
        /// the virtual-call request.
        /// </summary>
        public bool VirtEvent
        {
            get => _VirtEvent;
            set
            {
                if (_VirtEvent != value)
                {
                    _VirtEvent = value;

                    if (value == true)
                    {
                        VisEvent = false;
                    }
                    
                    OnPropertyChanged(nameof(VirtEvent));
                }
            }
        }

        /// <summary>
        /// Filled by Validate from SelectedDate2 right after parsing, before the checks that can
        /// fail. SetVirtualCallInfo and the event save read it.
        /// </summary>
        public DateTime ScheduleDateTime { get; set; }

        private Command _scheduleCommand;
        /// <summary>
        /// Created once, on first access. Order: validate, optionally post a virtual call, save the
        /// event locally, refresh the events page, go back, then try an online upload.
        /// </summary>
        public Command ScheduleCommand =>
            _scheduleCommand ?? (_scheduleCommand = new Command(async () =>
            {

                // IsBusy blocks re-entry while a run is in progress, and every early return resets
                // it.
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;

                await Validate();

                // tst is the result that Validate leaves behind. False means a message has already
                // been shown.
                if (!tst)
                {
                    IsBusy = false;
                    return;
                }



                Dialogs.ShowLoading("Espere");
                string sGuid = "";
                // One GUID identifies the event in the virtual-call request, the local save,
                // ConvertVP and the upload lookup.
                sGuid = Guid.NewGuid().ToString();
                var _VapStatus = false;


                if (VirtEvent)
                {
                    // A virtual visit needs a connection. Without one, the ID0001 messages are
                    // shown and nothing is saved.
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        Dialogs.HideLoading();
                        var SystemMessage = _defaultRepository.GetSystemMessage("ID0001");
                        foreach (var m in SystemMessage)
                        {
                            Dialogs.Alert(m.Description, "Información", "Ok");
                        }
                        IsBusy = false;
                        return;
                    }

                    VirtualCallService _VirtService = new VirtualCallService();
                    VirtualCallRequest _VCRequest = new VirtualCallRequest() { EventId = sGuid, CustomerId = SelectedItem.ID };
                    _VCRequest.Info = SetVirtualCallInfo();

                    // The request is posted only when at least one required resource exists.
                    // Otherwise the ID0002 messages are shown and the run stops.
                    if (_VCRequest.Info.Resources.Count() > 0)
                    {
                        var jGenerate = await _VirtService.PostEvent(_VCRequest);
                        // A null or error response is reported to analytics, and the flow
                        // continues to the save.
                        if (jGenerate == null || jGenerate.Error)
                        {
                            AnalyticsService.TrackError(new Exception("Error"), GetKeyValuePairs("generar vap vc"));
                        }

                        _VapStatus = true;
                    }
                    else
                    {
                        Dialogs.HideLoading();
                        var SystemMessage = _defaultRepository.GetSystemMessage("ID0002");
                        foreach (var m in SystemMessage)
                        {
                            await Dialogs.AlertAsync(m.Description);
                        }

                        IsBusy = false;
                        return;
                    }
                }



                //CODE SAVING EVENT
                var _Event = new EventModel();
                // The event copies the customer's identity, address and classification fields and
                // is tagged as a VAP registration.
                _Event.CustomerID = SelectedItem.ID;
                _Event.Name1 = SelectedItem.Name1;
                _Event.Name2 = SelectedItem.Name2;
                _Event.Name3 = SelectedItem.Name3;
                _Event.Name4 = SelectedItem.Name4;
                _Event.Address1 = SelectedItem.Address1;
                _Event.Address2 = SelectedItem.Address2;
                _Event.Address3 = SelectedItem.Address3;
                _Event.Address4 = SelectedItem.Address4;
                _Event.Category = SelectedItem.Category;
                _Event.Type1 = SelectedItem.Type1;
                _Event.Type2 = SelectedItem.Type2;
                _Event.CallGoal = SelectedItem.CallGoal;
                _Event.CustomerType = SelectedItem.CustomerType;
                _Event.LineAddress2 = SelectedItem.LineAddress2;
                _Event.AddressId = SelectedItem.AddressId;
                _Event.PromotionalSpecitalty = SelectedItem.PromoSpecialty;
                _Event.EventRegisterType = EventRegisterType.VAP;

                try
                {
                    ((App)Application.Current).CleanSleepSessionObject();
                }
                catch (Exception ex)
                {
                    // A failure while clearing the sleep session is only tracked and does not stop
                    // the save.
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("borrar sesion"));
                }

                string SyncLogId = "";

                try
                {
                    // The event is saved as pending, with empty product, sample, material, note,
                    // image and inventory lists. SyncLogId names the sync log entry that the later
                    // upload looks up.
                    EventSearchStatus _EventSearchStatus = EventSearchStatus.Pend;
                    SyncLogId = Guid.NewGuid().ToString();
                    // ScheduleDateTime is assigned in Validate.
                    _Event.RegisterDate = ScheduleDateTime;
                    _Event.RegisterTime = ScheduleDateTime.TimeOfDay;
                    _eventRepository.SaveOrUpdateEvent(_EventSearchStatus,
                                                       sGuid,
                                                       SyncLogId,
                                                       _Event.PromotionalSpecitalty,
                                                       _Event,
                                                       new List<EventProductModel>(),
                                                       new List<EventSampleModel>(),
                                                       new List<EventMaterialModel>(),
                                                       new List<EventNoteModel>(),
                                                       new List<EventImage>(),
                                                       new List<EventInventoryModel>());
                }
                catch (Exception exceptionSave)
                {
                    // A failed save shows the ID0003 messages and stops before ConvertVP, the
                    // refresh and the navigation.
                    AnalyticsService.TrackError(exceptionSave, GetKeyValuePairs("VapSchedule"));
                    Dialogs.HideLoading();
                    var SystemMessage = _defaultRepository.GetSystemMessage("ID0003");

                    foreach (var m in SystemMessage)
                    {
                        await Dialogs.AlertAsync(m.Description);
                    }
                    IsBusy = false;
                    return;
                }


                if (VirtEvent)
                {
                    if (_VapStatus == true)
                    {
                        // Runs only when a virtual request was posted, and uses the same event
                        // GUID.
                        _virtualCallRepository.ConvertVP(sGuid, 3);
                    }
                }               

                try
                {
                    // Refreshes the events page through its binding context. Any failure,
                    // including a binding context of another type, is ignored.
                    await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
                }
                catch
                {
                }


                Dialogs.HideLoading();
                var SystemSuccessfully_Save = _defaultRepository.GetSystemMessage("ID0004");
                foreach (var m in SystemSuccessfully_Save)
                {
                    await Dialogs.AlertAsync(m.Description);
                }

                // Navigation happens before the upload, so the upload runs after the page is gone
                // and IsBusy stays true until it ends.
                await NavService.GoBack();



                bool onlineSaved = false;

                // The upload is tried only when the session allows online saving and a connection
                // exists.
                if (Global.Default.Sesion.SaveInApiOnline && CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        try
                        {
                            var dbService = new DBService();

                            // Reads the stored event and its sync log by the two GUIDs, and
                            // attaches only the first log entry.
                            var evEntry = dbService.GetEventToPost(sGuid);
                            var evLogEntry = dbService.GetEntitiesIndexToUpload(SyncLogId);

                            if (evLogEntry.EntityLogArray.Length > 0)
                            {
                                evEntry.SyncLogEntry = evLogEntry.EntityLogArray[0].ToKEntitySyncLog();
                            }

                            var apiService = new ApiService();
                            var currentResult = await apiService.SaveEvent(evEntry);

                            // Marks the event and the log as uploaded, using the values the API
                            // returned. onlineSaved becomes true only if every step succeeded.
                            dbService.SaveEventUploaded(sGuid);
                            dbService.SaveLogUploaded(currentResult.SyncLogEntry.EntityLogId,
                                                                 currentResult.SyncLogEntry.IsUploaded,
                                                                 currentResult.SyncLogEntry.UploadedDate.Value);
                            onlineSaved = true;
                        }
                        catch (Exception e)
                        {
                            AnalyticsService.TrackError(new Exception("No se pudo guardar visita en API,", e), GetKeyValuePairs("Guardar VAP Agen"));
                        }
                    });
                }

                // Each event not uploaded here adds one to the session's CountSavedEvents.
                if (!onlineSaved)
                {
                    Global.Default.Sesion.CountSavedEvents += 1;
                }
                IsBusy = false;
            }));

        /// <summary>
        /// Outcome of the last Validate call, which ScheduleCommand reads right after awaiting it.
        /// </summary>
        public bool tst = false;
        /// <summary>
        /// Starts with tst set to true and clears it on each failed check. The first two checks do
        /// not return, so both of their alerts can show, and those Alert calls are not awaited.
        /// </summary>
        private async Task Validate()
        {
            tst = true;
              string Message = string.Empty;
            if (!VirtEvent && !VisEvent)
            {
                // Message ends up holding the last description returned for the code.
                var chillTime = _defaultRepository.GetSystemMessage("ID0005");
                foreach (var m in chillTime)
                {
                    Message = m.Description;
                }

                Dialogs.Alert(Message, "Aviso", "Continuar");
                tst = false;
            }

            if (string.IsNullOrEmpty(SelectedDate))
            {
                var chillTime = _defaultRepository.GetSystemMessage("ID0006");
                foreach (var m in chillTime)
                {
                    Message = m.Description;
                }

                Dialogs.Alert(Message, "Aviso", "Continuar");
                tst = false;
            }

            try
            {
              

                // A parse failure in Convert.ToDateTime falls into the catch and shows the ID0011
                // messages. ScheduleDateTime is set even when a later check fails.
                DateTime _starDate = Convert.ToDateTime(SelectedDate2);
                ScheduleDateTime = _starDate;

                // The future-time, cycle-end and overlap checks run only when ThereIsACycle is
                // true. Otherwise any date that parses passes.
                if (ThereIsACycle)
                {
                    ScheduleDateTime = Convert.ToDateTime(SelectedDate2);
                    // The time must be later than now; a time equal to now counts as past and
                    // shows ID0007.
                    if (ScheduleDateTime <= DateTime.Now)
                    {
                        var chillTime = _defaultRepository.GetSystemMessage("ID0007");
                        foreach (var m in chillTime)
                        {
                            Message = m.Description;
                        }

                        Dialogs.Alert(Message, "Aviso", "Continuar");
                        tst = false;
                        return;
                    }


                    // The time must not fall after the session's CycleEndDate; if it does, ID0008
                    // is shown.
                    if (ScheduleDateTime > Global.Default.Sesion.CycleEndDate)
                    {
                        var chillTime = _defaultRepository.GetSystemMessage("ID0008");
                        foreach (var m in chillTime)
                        {
                            Message = m.Description;
                        }

                        Dialogs.Alert(Message, "Aviso", "Continuar");
                        tst = false;
                        return;
                    }

                    //validar solapamiento 
                    if (ToleranceInMinutes > 0)
                    {
                        // Counts pending meetings within ToleranceInMinutes on either side of the
                        // chosen time.
                        var _Count = SearchMeetings(_starDate, ToleranceInMinutes, SelectedItem.ID);
                        if (_Count > 0)
                        {
                            // Deny rejects with the ID0009 messages. Confirm asks once for each
                            // ID0010 message, and declining any of them fails validation.
                            if (OverlapMode == EventOverlapMode.Deny)
                            {
                                var _message = _defaultRepository.GetSystemMessage("ID0009");
                                foreach (var m in _message)
                                {
                                    await Dialogs.AlertAsync(m.Description);
                                }
                                tst = false;
                                return;
                            }
                            else if (OverlapMode == EventOverlapMode.Confirm)
                            {
                                var sTitle = "Advertencia";

                                var _message = _defaultRepository.GetSystemMessage("ID0010");
                                foreach (var m in _message)
                                {

                                    var _messageValidation = m.Description;
                                    if (!await Dialogs.ConfirmAsync(_messageValidation, sTitle))
                                    {
                                        tst = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch 
            {
                var chillTime = _defaultRepository.GetSystemMessage("ID0011");
                foreach (var m in chillTime)
                {
                    Dialogs.Alert(m.Description);
                }

                tst = false;
            }
        }

        private bool _virtualEvent;
        /// <summary>
        /// Tells whether the virtual option is offered. It is set from the rule read in Init and
        /// raises a notification only on change.
        /// </summary>
        public bool EnableVirtualEvent
        {
            get => _virtualEvent;
            set
            {
                if (_virtualEvent != value)
                {
                    _virtualEvent = value;

                    OnPropertyChanged(nameof(EnableVirtualEvent));
                }
            }
        }


        //visitas virtuales
        async Task<VirtualCallResponse> AskVCStatus(string EventId)
        {
            // Asks the virtual-call service for the status of the event with EventId for the
            // selected customer, and returns the response as is.
            var _service = new VirtualCallService();
            var _entry = new VirtualCallRequest() { EventId = EventId, CustomerId = SelectedItem.ID };
            var response = await _service.GetStatus(_entry);
            return response;

        }

        /// <summary>
        /// Builds the virtual-call payload from the stored customer record, the signed-in employee,
        /// and promotional and survey data for the customer's type and promo specialty.
        /// </summary>
        public VirtualCallInfo SetVirtualCallInfo()
        {

            CustomerModel _SelectedCustomer = _customerRepository.GetCustomerbyID(SelectedItem.ID);
            EmployeeModel _objEmployee = _defaultRepository.GetEmployeeObject(Global.Default.Sesion.EmployeeID);

            VirtualCallInfo _data = new VirtualCallInfo()
            {
                StarDate = ScheduleDateTime,
                EmailTo = _SelectedCustomer.Email,
                EmployeeId = Global.Default.Sesion.EmployeeID,
                EmployeeName = _objEmployee.FullName,
                Subject = "Kangaroo Virtual Call"

            };

            // LastName comes from Name for a person or from NameDescription4 for an entity. In any
            // other case it stays unset.
            if (SelectedItem.IsAPerson)
            {
                _data.LastName = SelectedItem.Name;
            }
            else if (SelectedItem.IsAEntity)
            {
                _data.LastName = SelectedItem.NameDescription4;
            }

            //resources
            List<VirtualCallPromotionalModel> _vcLlist = _virtualCallRepository.GetPromotionalList(_SelectedCustomer.CustomerType, SelectedItem.PromoSpecialty, "REQU");
            // Rows fetched with "REQU" become Resources. ScheduleCommand posts only when this
            // array is non-empty.
            List<Resource> _resources = new List<Resource>();

            foreach (var prom in _vcLlist)
            {
                Resource _res = new Resource()
                {
                    resourceId = prom.ID,
                    name = prom.ProductName,
                    productId = prom.ProductId.ToString(),
                    url = prom.Url,
                    notes = prom.Notes,
                    sequence = prom.Sequence
                };

                _resources.Add(_res);
            }

            _data.Resources = _resources.ToArray();

            //optional resources
            var _optionalRes = _virtualCallRepository.GetPromotionalList(_SelectedCustomer.CustomerType, SelectedItem.PromoSpecialty, "OPTN");
            // Rows fetched with "OPTN" become OptionalResources, mapped field for field like the
            // required ones.
            List<Resource> _optionalResources = new List<Resource>();

            foreach (var prom in _optionalRes)
            {
                Resource _res = new Resource()
                {
                    resourceId = prom.ID,
                    name = prom.ProductName,
                    productId = prom.ProductId.ToString(),
                    url = prom.Url,
                    notes = prom.Notes,
                    sequence = prom.Sequence
                };

                _optionalResources.Add(_res);
            }

            _data.OptionalResources = _optionalResources.ToArray();

            //questions
            var _survey = _virtualCallRepository.GetSurveyList(SelectedItem.PromoSpecialty);
            // Survey questions are loaded for the promo specialty. Options are split on commas, so
            // "Yes,No" gives two options.
            List<PollQuestion> _questions = new List<PollQuestion>();

            foreach (var q in _survey)
            {
                PollQuestion _pq = new PollQuestion()
                {
                    sequence = q.Sequence,
                    questionId = q.ID,
                    question = q.Question,
                    options = q.Options.Split(",")
                };

                // QuestionType text that matches none of the three values leaves questionType at
                // its default.
                if (q.QuestionType == "Options")
                {
                    _pq.questionType = QuestionType.Options;
                }
                else if (q.QuestionType == "Open")
                {
                    _pq.questionType = QuestionType.Open;
                }
                else if (q.QuestionType == "Boolean")
                {
                    _pq.questionType = QuestionType.Boolean;
                }

                _questions.Add(_pq);
            }

            _data.Questions = _questions.ToArray();

            return _data;

        }

        /// <summary>
        /// Counts pending events near time m. Example: m at 10:00 with 15 minutes searches from
        /// 09:45 to 10:15, with both ends inclusive.
        /// </summary>
        public int SearchMeetings(DateTime m, int minutesInverval, string Id)
        {
            var _EventModel = new EventModel();
            _EventModel.StartSearchDate = m.AddMinutes(-minutesInverval);
            _EventModel.EndSearchDate = m.AddMinutes(minutesInverval);
            _EventModel.EventSearchStatus = EventSearchStatus.Pend;

            // The repository result is filtered again on ProgramDate within the window. Entries
            // whose ID equals Id are then dropped before counting.
            var _EventList = _eventRepository.GetEventList(_EventModel, EventSearchSortEnum.None)
                .Where(
                    s => s.ProgramDate >= _EventModel.StartSearchDate &&
                    s.ProgramDate <= _EventModel.EndSearchDate
                ).ToList()
                .Where(s => s.ID != Id).ToList();

            return _EventList.Count();
        }
        #endregion
    }
}
