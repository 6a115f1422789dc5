/*
 * Lets the user pick a new date and time for one event and saves it after checks. The StartDate
 * setter turns a five-part picker value into two strings: SelectedDate for display, and
 * SelectedDate2 with an English month abbreviation, which SaveCommand parses. Init has to run
 * before saving, because it stores the event and reads the overlap tolerance, overlap mode and
 * Messagerule from repository rules. When ThereIsACycle is true, SaveCommand refuses overlaps,
 * started events, past times and times outside the session cycle, and shows system messages looked
 * up by key. Otherwise it saves directly. In both cases it then navigates back and asks the
 * previous view model to reload.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    public class EventScheduleViewModel : BaseViewModel<EventModel>
    {
        public string Mensaje { get; set; }
        public EventModel SelectedItem
        {
            get { return _entry; }
            set
            {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        public int ToleranceInMinutes { get; set; }
        public EventOverlapMode OverlapMode { get; set; }
        public IEventRepository _evRepository;
        private readonly IDefaultRepository _defaultRepository;
        private EventModel _entry;

        private ObservableCollection<object> _startdate;
        private string _selectedDate;
        private string _selectedDate2;
        private int _MessageRule;


        /// <summary>
        /// Expects at least five items, in the order the constructor builds them: [0] year, [1]
        /// month abbreviation, [2] day, [3] hour, [4] minute. Any exception while reading them,
        /// such as having too few items, is swallowed, and SelectedDate and SelectedDate2 keep
        /// their old values.
        /// </summary>
        public ObservableCollection<object> StartDate
        {
            get { return _startdate; }
            set
            {
                _startdate = value;
                OnPropertyChanged("StartDate");
                try
                {
                    string month = StartDate[1].ToString().ToUpper();
                    string finalMonth = StartDate[1].ToString().ToUpper();
                    // Maps each accepted upper-cased abbreviation, for example ENE or JAN, to one
                    // English form such as Jan. Any other text gives an empty month.
                    if (month == "JAN" || month == "ENE")
                    {
                        finalMonth = "Jan";
                    }
                    else if (month == "FEB" || month == "FEB")
                    {
                        finalMonth = "Feb";
                    }
                    else if (month == "MAR" || month == "MAR")
                    {
                        finalMonth = "Mar";
                    }
                    else if (month == "APR" || month == "ABR")
                    {
                        finalMonth = "Apr";
                    }
                    else if (month == "MAY" || month == "MAY")
                    {
                        finalMonth = "May";
                    }
                    else if (month == "JUN" || month == "JUN")
                    {
                        finalMonth = "Jun";
                    }
                    else if (month == "JUL" || month == "JUL")
                    {
                        finalMonth = "Jul";
                    }
                    else if (month == "AGO" || month == "AUG")
                    {
                        finalMonth = "Aug";
                    }
                    else if (month == "SEP" || month == "SET")
                    {
                        finalMonth = "Sep";
                    }
                    else if (month == "OCT" || month == "OCT")
                    {
                        finalMonth = "Oct";
                    }
                    else if (month == "NOV" || month == "NOV")
                    {
                        finalMonth = "Nov";
                    }
                    else if (month == "DIC" || month == "DEC")
                    {
                        finalMonth = "Dec";
                    }
                    else
                    {
                        finalMonth = "";
                    }
                    // Worked example: items year, "mar", "03", "09", "05" give SelectedDate "03
                    // mar <year> 09:05" and SelectedDate2 "03 Mar <year> 09:05". The
                    // null-conditional calls turn a null item into an empty piece rather than an
                    // exception.
                    string horaInterna = (StartDate[2]?.ToString() + ' ' + finalMonth + ' ' + StartDate[0]?.ToString() + ' ' + StartDate[3]?.ToString() + ':' + StartDate[4]?.ToString()); 
                    SelectedDate = (StartDate[2]?.ToString() + ' ' + StartDate[1]?.ToString() + ' ' + StartDate[0]?.ToString() + ' ' + StartDate[3]?.ToString() + ':' + StartDate[4]?.ToString());
                    SelectedDate2 = horaInterna;
                }
                catch
                {
                }
            }
        }
        public string SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                OnPropertyChanged("SelectedDate");           
            }
        }


        /// <summary>
        /// This is the string SaveCommand parses, not SelectedDate.
        /// </summary>
        public string SelectedDate2
        {
            get { return _selectedDate2; }
            set
            {
                _selectedDate2 = value;
                OnPropertyChanged("SelectedDate2");
            }
        }

        /// <summary>
        /// Set from a repository rule in Init, or to 0 if that lookup throws. The setter raises no
        /// change notification.
        /// </summary>
        public int Messagerule
        {
            get { return _MessageRule; }
            set { _MessageRule = value; }
        }

        /// <summary>
        /// Seeds StartDate with the current local time so the picker opens on now. The month is the
        /// first three letters of the current culture's month name. Day, hour and minute are
        /// zero-padded to two digits, so 9:05 gives "09" and "05".
        /// </summary>
        public EventScheduleViewModel(INavService navService, IDefaultRepository defaultRepository, IAnalyticsService analyticsService, IEventRepository evRepository) : base(navService, analyticsService)
        {

            _evRepository = evRepository;
            _defaultRepository = defaultRepository;
            ObservableCollection<Object> DateData = new ObservableCollection<Object>();
            DateData.Add(DateTime.Now.Date.Year.ToString());
            DateData.Add(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(DateTime.Now.Date.Month).Substring(0, 3));
            if (DateTime.Now.Date.Day < 10)
            {
                DateData.Add("0" + DateTime.Now.Date.Day.ToString());
            }
            else
            {
                DateData.Add(DateTime.Now.Date.Day.ToString());
            }

            if (DateTime.Now.Hour < 10)
            {
                DateData.Add("0" + DateTime.Now.Hour.ToString());
            }
            else
            {
                DateData.Add(DateTime.Now.Hour.ToString());
            }

            if (DateTime.Now.Minute < 10)
            {
                DateData.Add("0" + DateTime.Now.Minute.ToString());
            }
            else
            {
                DateData.Add(DateTime.Now.Minute.ToString());
            }

            // Assigning through the property runs its setter, which fills SelectedDate and
            // SelectedDate2 from these parts.
            StartDate = DateData;

        }

        /// <summary>
        /// Stores the event to reschedule and loads the three rules SaveCommand relies on. An
        /// exception from either of the first two lookups propagates to the caller. Only the
        /// Messagerule lookup falls back to 0.
        /// </summary>
        public override async Task Init(EventModel entry)
        {
            SelectedItem = entry;
            var ruleLAtoleratedTI = _evRepository.GetRuleById("013fd694-0f41-4c81-9f22-37dd2f9c64e3", "");
            var toleranceInMinutes = _evRepository.GetRuleById("14f2e70e-5bda-4377-b64b-6d50af1acab2", "");
            ToleranceInMinutes = toleranceInMinutes.Value;
            // A rule value of 0 means overlaps ask for confirmation; any other value means they
            // are refused.
            if (ruleLAtoleratedTI.Value == 0)
            {
                OverlapMode = EventOverlapMode.Confirm;
            }
            else
            {
                OverlapMode = EventOverlapMode.Deny;
            }

            try
            {
                Messagerule = _evRepository.GetRuleById("9a8a68fc-b988-4407-8289-6ebc25d72173", "").Value;
            }
            catch
            {
                Messagerule = 0;
            }
        }

        #region commands
        private Command _SaveCommand;
        public Command SaveCommand
        {
            get
            {
                return _SaveCommand ?? (_SaveCommand = new Command(async () =>
                {
                    try
                    {


                        // Parsed with the current culture. A string that does not parse throws and
                        // lands in the catch below, which shows message ID0223.
                        DateTime NewProgramTime = Convert.ToDateTime(SelectedDate2);

                        // Every check below runs only when ThereIsACycle is true. Otherwise the
                        // new time is saved with no validation.
                        if (ThereIsACycle)
                        {
                            if (ToleranceInMinutes > 0)
                            {
                                // Only runs for a positive tolerance. Counts other pending events
                                // within ToleranceInMinutes on either side of the new time.
                                int resultsTraslape = SearchMeetings(NewProgramTime, ToleranceInMinutes, SelectedItem.ID);
                                if (resultsTraslape > 0)
                                {
                                    // Deny shows the last description returned for ID0218 and
                                    // returns without saving or navigating, so the user stays on
                                    // the page.
                                    if (OverlapMode == EventOverlapMode.Deny)
                                    {
                                        foreach (var a in _defaultRepository.GetSystemMessage("ID0218", "", 0))
                                        {
                                            Mensaje = a.Description;
                                        }
                                        await Dialogs.AlertAsync(Mensaje);
                                        return;
                                    }
                                    // Confirm asks under a fixed title. Declining returns without
                                    // saving; accepting falls through to the remaining checks.
                                    if (OverlapMode == EventOverlapMode.Confirm)
                                    {
                                        Mensaje = "";
                                        string title = "Advertencia";
                                        string message = "";
                                        foreach (var a in _defaultRepository.GetSystemMessage("ID0219", "", 0))
                                        {
                                            Mensaje = a.Description;
                                        }

                                        message = Mensaje;
                                        if (!await Dialogs.ConfirmAsync(message, title))
                                        {
                                            return;
                                        }
                                    }

                                }

                            }



                            // The started-event check comes after the overlap dialog, so a user
                            // may accept an overlap and still be refused here.
                            if (SelectedItem.ProgressEvent)
                            {
                                Mensaje = "";
                                foreach (var a in _defaultRepository.GetSystemMessage("ID0220", "", 0))
                                {
                                    Mensaje = a.Description;
                                }
                                await Dialogs.AlertAsync(Mensaje);
                                return; //Si el evento fue iniciado no se hace nada
                            }


                            // Current time cut to the whole minute, matching the picker's minute
                            // precision. At 10:15:40 the limit is 10:15:00, so 10:15 passes and
                            // 10:14 is refused.
                            DateTime minDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 00);

                            if (NewProgramTime < minDate)
                            {
                                Mensaje = "";
                                foreach (var a in _defaultRepository.GetSystemMessage("ID0221", "", 0))
                                {
                                    Mensaje = a.Description;
                                }
                                await Dialogs.AlertAsync(Mensaje);
                                return; //No se puede programar en el pasado
                            }

                            // Last second of the cycle's end day. Together with midnight of the
                            // start day, this makes an inclusive range: a cycle ending on the 30th
                            // still accepts 23:59 on the 30th. A null CycleEndDate or
                            // CycleStartDate throws at .Value and is handled by the catch.
                            DateTime maxDate = Global.Default.Sesion.CycleEndDate.Value.Date.Add(new TimeSpan(23, 59, 59));

                            if (NewProgramTime >= Global.Default.Sesion.CycleStartDate.Value.Date && NewProgramTime <= maxDate)
                            {
                                //si cae dentro del ciclo actual
                            }
                            else
                            {
                                Mensaje = "";
                                foreach (var a in _defaultRepository.GetSystemMessage("ID0222", "", 0))
                                {
                                    Mensaje = a.Description;
                                }
                                await Dialogs.AlertAsync(Mensaje);
                                return; //No se puede progamar fuera del ciclo actual
                            }
                        }

                        // Reached when every applicable check passed. If it throws, the catch
                        // shows ID0223 and tracks the error, and navigation then continues as it
                        // does after a save.
                        _evRepository.SaveNewPlanDate(SelectedItem.ID, NewProgramTime);
                    }
                    catch (Exception ex)
                    {
                        // Reset first so that an empty lookup shows an empty alert instead of an
                        // older message.
                        Mensaje = "";
                        foreach (var a in _defaultRepository.GetSystemMessage("ID0223", "", 0))
                        {
                            Mensaje = a.Description;
                        }
                        await Dialogs.AlertAsync(Mensaje);
                        AnalyticsService.TrackError(ex, GetKeyValuePairs(""));
                    }
                    await NavService.GoBack();
                    // Both the success path and the error path reach this point. The view model
                    // now on top is reloaded if it is an EventListViewModel. If that cast throws,
                    // RefreshToCalendar is set when ComeFromCalendar is true.
                    object lastPage = NavService.GetLastViewModel();
                    if (lastPage != null)
                    {
                        try
                        {
                            ((EventListViewModel)lastPage).LoadData(false,false);
                        }
                        catch
                        {
                            try
                            {
                                if (Global.Default.ComeFromCalendar)
                                { Global.Default.RefreshToCalendar = true; }
                            }

                            catch
                            {
                            }
                        }
                    }

                    // A second GoBack follows the refresh, so the command navigates back twice in
                    // total.
                    await NavService.GoBack();
                }));
            }
        }
        #endregion

        /// <summary>
        /// Searches pending events from m minus to m plus minutesInverval. It counts those whose
        /// ProgramDate falls inside that window, both ends included, and whose ID differs from Id.
        /// Example: 10:00 with 15 minutes gives 09:45 to 10:15; an event at 10:15 counts, one at
        /// 10:16 does not, and the moved event itself is never counted.
        /// </summary>
        public int SearchMeetings(DateTime m, int minutesInverval, string Id)
        {
            var evModel = new EventModel();
            evModel.StartSearchDate = m.AddMinutes(-minutesInverval);
            evModel.EndSearchDate = m.AddMinutes(minutesInverval);
            evModel.EventSearchStatus = EventSearchStatus.Pend;
            return _evRepository.GetEventList(evModel, EventSearchSortEnum.None, null, false).ToList().Where(s => s.ProgramDate >= evModel.StartSearchDate && s.ProgramDate <= evModel.EndSearchDate).ToList()
                .Where(s=>s.ID!=Id).Count();
        }
    }
}
