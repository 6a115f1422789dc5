/*
 * Builds one chart row per seven-day slice of the session's cycle, totalling done and pending
 * visit counts from the event repository for each slice. Init fills the shared Data collection,
 * which both chart properties expose, and CloseCommand returns to the previous page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;
using static DrameVik.Global;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Dashboard (DashboardView): registered (Data, Done) against pending (Data1, Pend) visits for
    /// each week of the current cycle.
    /// </summary>
    public class DashboardViewModel : BaseViewModel
    {
        private readonly IEventRepository _eventRepository;
        private Command _closeCommand;

        public class WeekEvents
        {
            public string Week { get; set; }
            public int Done { get; set; }
            public int Pend { get; set; }
        }

        public ObservableCollection<WeekEvents> Data { get; } = new ObservableCollection<WeekEvents>();
        /// <summary>
        /// Data1 returns the same collection instance as Data, so both bindings read the same rows.
        /// </summary>
        public ObservableCollection<WeekEvents> Data1 => Data;

        public DashboardViewModel(INavService navService, IEventRepository eventRepository) : base(navService)
        {
            _eventRepository = eventRepository;
        }

        public override Task Init()
        {
            Data.Clear();
            // Without a cycle the chart covers the last four weeks up to today.
            DateTime start = (Default.Sesion?.CycleStartDate ?? DateTime.Today.AddDays(-27)).Date;
            DateTime end = (Default.Sesion?.CycleEndDate ?? DateTime.Today).Date;
            int week = 1;
            // Example: a 30-day cycle gives slices of 7, 7, 7, 7 and 2 days, labelled Sem 1 to Sem
            // 5; the default 28-day range gives exactly four.
            for (DateTime from = start; from <= end; from = from.AddDays(7), week++)
            {
                // The last slice is cut at the end date, so it may be shorter than seven days.
                DateTime to = from.AddDays(6) < end ? from.AddDays(6) : end;
                var events = _eventRepository.GetHomeEvents(from, to);
                Data.Add(new WeekEvents
                {
                    Week = "Sem " + week,
                    Done = events.Sum(s => s.Done),
                    Pend = events.Sum(s => s.Pend)
                });
            }
            return Task.CompletedTask;
        }

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));
    }
}
