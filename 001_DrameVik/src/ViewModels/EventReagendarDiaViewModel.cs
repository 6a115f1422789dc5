/*
 * Backs a screen that moves planned calendar events to a new day. The constructor keeps the four
 * repositories it is given and creates empty observable collections for binding. Init only clears
 * the shared Global.Default.isbusyAction flag. The two save methods pass a start date and a target
 * date to the event repository and return its boolean answer; any exception is reported to
 * analytics under the "Calendar" key and becomes false. HomeButton reloads the events page model
 * held by the App, then returns navigation to the root page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.XForms.ListView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.Views;

namespace DrameVik.ViewModels
{
    public class EventReagendarDiaViewModel : BaseViewModel
    {

        public int ToleranceInMinutes { get; set; }
        public string descripcion { get; set; }
        public EventOverlapMode OverlapMode { get; set; }
        public ObservableCollection<Meeting> Meetings { get; set; }
        public ObservableCollection<EventReagendarDia> Collection { get; private set; }
        private readonly IEventRepository _eventRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly ISampleRepository _sampleRepository;
        List<string> eventNameCollection;
        private List<Color> colorCollection;
        private bool? _SeachAutoFill;
        /// <summary>
        /// Raises a change notification only when the new value differs, so assigning the same
        /// null, true or false again does not refresh bindings.
        /// </summary>
        public bool? SeachAutoFill
        {
            get { return _SeachAutoFill; }
            set
            {
                if (_SeachAutoFill != value)
                {
                    _SeachAutoFill = value;
                    OnPropertyChanged("SeachAutoFill");
                }
            }
        }

        private int _MessageRule;
        /// <summary>
        /// Unlike SeachAutoFill, this setter raises no change notification, so bound views do not
        /// see later updates.
        /// </summary>
        public int Messagerule
        {
            get { return _MessageRule; }
            set { _MessageRule = value; }
        }
        #region [ Propiedades de seleccion de buscador]
        public ObservableCollection<CrmConfigModel> CustomerTypes { get; set; }
        #endregion


        public ObservableCollection<Meeting> MeetingsSearch { get; set; }
        public EventReagendarDiaViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, ICustomerRepository customerRepository, IDefaultRepository defaultRepository, ISampleRepository sampleRepository) : base(navService, analyticsService)
        {

            _eventRepository = eventRepository;
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
            _sampleRepository = sampleRepository;

            MeetingsSearch = new ObservableCollection<Meeting>();
            CustomerTypes = new ObservableCollection<CrmConfigModel>();


            Meetings = new ObservableCollection<Meeting>();
            Collection = new ObservableCollection<EventReagendarDia>();

        }

        public override async Task Init()
        {
            Global.Default.isbusyAction = false;
        }

        /// <summary>
        /// Returns the repository's result for moving the plan from Fechainicio to Destino. If the
        /// repository throws, the error is tracked and false is returned, so false covers both a
        /// refused save and a thrown error.
        /// </summary>
        public bool SaveReagendarPlan(DateTime Fechainicio, DateTime Destino)
        {
            bool rlt = false;
            try
            {
                rlt = _eventRepository.SaveNewPlanDateReagendar(Fechainicio, Destino);
            }
            catch (Exception eForm)
            {
                AnalyticsService.TrackError(eForm, GetKeyValuePairs("Calendar"));
            }
            return rlt;
        }
        /// <summary>
        /// Works like SaveReagendarPlan but calls SaveNewPlanInvertir with the two dates, with the
        /// same false-on-exception result.
        /// </summary>
        public bool SaveInvertirPlan(DateTime Fechainicio, DateTime FechaDestino)
        {
            bool rlt = false;
            try
            {
                rlt = _eventRepository.SaveNewPlanInvertir(Fechainicio, FechaDestino);
            }
            catch (Exception eForm)
            {
                AnalyticsService.TrackError(eForm, GetKeyValuePairs("Calendar"));
            }
            return rlt;
        }

        #region [ Comandos ]

        /// <summary>
        /// Awaits Init on the EventsPageModel bound to the App's evPage before popping to the root
        /// without animation, so that model is reloaded before its page shows again. The cast
        /// throws if that page's BindingContext is another type.
        /// </summary>
        public async Task HomeButton()
        {
            await ((EventsPageModel)(((App)Application.Current).evPage).BindingContext).Init();
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }

        #endregion
    }
}
