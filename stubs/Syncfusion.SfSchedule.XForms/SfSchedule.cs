// Stand-in for the Syncfusion schedule control (assembly Syncfusion.SfSchedule.XForms) of the calendar pages:
// it lists the appointments of DataSource through AppointmentMapping, and a host's finger calls TapAppointment,
// TapCell or DropAppointment, which raise the control's tap and drop events. Drawing is left to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.SfSchedule.XForms
{
    // The app casts its week-view rule (default 2) to this enum, so the order matters.
    public enum ScheduleView
    {
        DayView,
        WeekView,
        WorkWeekView,
        MonthView,
        TimelineView
    }

    public enum MonthNavigationDirections
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// This control draws nothing, unlike Syncfusion's, which renders the calendar. Its header and
    /// appointment styles, first day of week and month view settings are only stored and never read
    /// here.
    /// </summary>
    public class SfSchedule : View
    {
        public static readonly BindableProperty ScheduleViewProperty = BindableProperty.Create(nameof(ScheduleView), typeof(ScheduleView), typeof(SfSchedule), ScheduleView.DayView);
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfSchedule));
        public static readonly BindableProperty CellDoubleTappedCommandProperty = BindableProperty.Create(nameof(CellDoubleTappedCommand), typeof(ICommand), typeof(SfSchedule));

        private DayViewSettings dayViewSettings;
        private WorkWeekViewSettings workWeekViewSettings;
        private TimelineViewSettings timelineViewSettings;

        public ScheduleView ScheduleView { get => (ScheduleView)GetValue(ScheduleViewProperty); set => SetValue(ScheduleViewProperty, value); }
        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public ICommand CellDoubleTappedCommand { get => (ICommand)GetValue(CellDoubleTappedCommandProperty); set => SetValue(CellDoubleTappedCommandProperty, value); }
        public bool AllowAppointmentDrag { get; set; }
        public int FirstDayOfWeek { get; set; }
        public bool ShowAppointmentsInline { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public AppointmentStyle AppointmentStyle { get; set; }
        public ScheduleAppointmentMapping AppointmentMapping { get; set; } = new ScheduleAppointmentMapping();
        public DragDropSettings DragDropSettings { get; set; }
        public MonthViewSettings MonthViewSettings { get; set; } = new MonthViewSettings();
        public DayViewSettings DayViewSettings { get => dayViewSettings; set => dayViewSettings = Inherit(value); }
        public WorkWeekViewSettings WorkWeekViewSettings { get => workWeekViewSettings; set => workWeekViewSettings = Inherit(value); }
        public TimelineViewSettings TimelineViewSettings { get => timelineViewSettings; set => timelineViewSettings = Inherit(value); }

        public event EventHandler<AppointmentDropEventArgs> AppointmentDrop;
        public event EventHandler<MonthInlineAppointmentTappedEventArgs> MonthInlineAppointmentTapped;
        /// <summary>
        /// OnAppointmentLoadedEvent, OnMonthCellLoadedEvent and VisibleDatesChangedEvent are never
        /// raised in this stub. Syncfusion's control raises them as it lays out appointments and
        /// month cells and as the visible dates change, so handlers attached to them never run
        /// here.
        /// </summary>
        public event EventHandler<AppointmentLoadedEventArgs> OnAppointmentLoadedEvent;
        public event EventHandler<MonthCellLoadedEventArgs> OnMonthCellLoadedEvent;
        public event EventHandler VisibleDatesChangedEvent;

        // The appointments, in the order of DataSource.
        public IList<object> Appointments => DataSource?.Cast<object>().ToList() ?? new List<object>();

        // An appointment as "start-end subject", read through AppointmentMapping.
        public string AppointmentText(object appointment)
        {
            return string.Format("{0:dd/MM/yyyy HH:mm}-{1:HH:mm} {2}", Read(appointment, AppointmentMapping.StartTimeMapping),
                Read(appointment, AppointmentMapping.EndTimeMapping), Read(appointment, AppointmentMapping.SubjectMapping));
        }

        // A tap on appointment N: in the month view with inline appointments it is an inline tap, elsewhere a
        // double tap on the appointment's cell.
        public void TapAppointment(int index)
        {
            var appointment = Appointments[index];
            if (ScheduleView == ScheduleView.MonthView && ShowAppointmentsInline)
            {
                MonthInlineAppointmentTapped?.Invoke(this, new MonthInlineAppointmentTappedEventArgs { Appointment = appointment });
            }
            else
            {
                DoubleTapCell(Read(appointment, AppointmentMapping.StartTimeMapping) as DateTime? ?? DateTime.Today, appointment);
            }
        }

        // A double tap on the empty cell at the given time.
        public void TapCell(DateTime time)
        {
            DoubleTapCell(time, null);
        }

        // Drags appointment N to the given time; returns false when the handler cancelled the drop.
        public bool DropAppointment(int index, DateTime time)
        {
            // A drop goes through even when AllowAppointmentDrag is false. Syncfusion's control
            // lets appointments be dragged only while that flag is true.
            var appointment = Appointments[index];
            var args = new AppointmentDropEventArgs { Appointment = appointment, DropTime = time };
            AppointmentDrop?.Invoke(this, args);
            if (!args.Cancel && Read(appointment, AppointmentMapping.StartTimeMapping) is DateTime start
                && Read(appointment, AppointmentMapping.EndTimeMapping) is DateTime end)
            {
                // A drop that goes through moves the appointment, keeping its length.
                appointment.GetType().GetProperty(AppointmentMapping.StartTimeMapping).SetValue(appointment, time);
                appointment.GetType().GetProperty(AppointmentMapping.EndTimeMapping).SetValue(appointment, time + (end - start));
            }
            return !args.Cancel;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            Inherit(dayViewSettings);
            Inherit(workWeekViewSettings);
            Inherit(timelineViewSettings);
        }

        private void DoubleTapCell(DateTime time, object appointment)
        {
            var args = new CellTappedEventArgs { Datetime = time, Appointment = appointment };
            if (CellDoubleTappedCommand != null && CellDoubleTappedCommand.CanExecute(args))
            {
                CellDoubleTappedCommand.Execute(args);
            }
        }

        private T Inherit<T>(T settings) where T : BindableObject
        {
            if (settings != null)
            {
                SetInheritedBindingContext(settings, BindingContext);
            }
            return settings;
        }

        private static object Read(object item, string property)
        {
            return property == null ? null : item.GetType().GetProperty(property)?.GetValue(item);
        }
    }

    public class ScheduleAppointmentMapping
    {
        public string SubjectMapping { get; set; }
        public string StartTimeMapping { get; set; }
        public string EndTimeMapping { get; set; }
        public string ColorMapping { get; set; }
        public string IsAllDayMapping { get; set; }
    }

    public class HeaderStyle
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public string FontFamily { get; set; }
    }

    public class AppointmentStyle
    {
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
    }

    public class CellStyle
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
    }

    public class MonthViewSettings
    {
        public MonthNavigationDirections MonthNavigationDirection { get; set; }
        public Color TodayBackground { get; set; }
    }

    public class DayViewSettings : BindableObject
    {
        public static readonly BindableProperty WorkStartHourProperty = BindableProperty.Create(nameof(WorkStartHour), typeof(double), typeof(DayViewSettings), 0d);
        public static readonly BindableProperty WorkEndHourProperty = BindableProperty.Create(nameof(WorkEndHour), typeof(double), typeof(DayViewSettings), 0d);

        public double WorkStartHour { get => (double)GetValue(WorkStartHourProperty); set => SetValue(WorkStartHourProperty, value); }
        public double WorkEndHour { get => (double)GetValue(WorkEndHourProperty); set => SetValue(WorkEndHourProperty, value); }
    }

    public class WorkWeekViewSettings : DayViewSettings
    {
        public WorkWeekLabelSettings WorkWeekLabelSettings { get; set; }
    }

    public class WorkWeekLabelSettings
    {
        public string TimeFormat { get; set; }
    }

    public class TimelineViewSettings : BindableObject
    {
        public static readonly BindableProperty StartHourProperty = BindableProperty.Create(nameof(StartHour), typeof(double), typeof(TimelineViewSettings), 0d);
        public static readonly BindableProperty EndHourProperty = BindableProperty.Create(nameof(EndHour), typeof(double), typeof(TimelineViewSettings), 0d);

        public double StartHour { get => (double)GetValue(StartHourProperty); set => SetValue(StartHourProperty, value); }
        public double EndHour { get => (double)GetValue(EndHourProperty); set => SetValue(EndHourProperty, value); }
    }

    public class DragDropSettings
    {
        public bool AllowNavigate { get; set; }
        public bool AllowScroll { get; set; }
        public bool ShowTimeIndicator { get; set; }
    }

    public class CellTappedEventArgs : EventArgs
    {
        public DateTime Datetime { get; internal set; }
        public object Appointment { get; internal set; }
    }

    public class MonthInlineAppointmentTappedEventArgs : EventArgs
    {
        public object Appointment { get; internal set; }
    }

    public class AppointmentDropEventArgs : EventArgs
    {
        public object Appointment { get; internal set; }
        public DateTime DropTime { get; internal set; }
        public bool Cancel { get; set; }
    }

    // The lower-case names are those the app's handlers read.
    public class AppointmentLoadedEventArgs : EventArgs
    {
        public object appointment { get; internal set; }
        public AppointmentStyle appointmentStyle { get; set; }
    }

    public class MonthCellLoadedEventArgs : EventArgs
    {
        public DateTime date { get; internal set; }
        public bool isToday { get; internal set; }
        public CellStyle cellStyle { get; set; }
    }
}

namespace Syncfusion.Schedule
{
    // EventPreview2Page imports this namespace and uses nothing from it.
    internal class Placeholder
    {
    }
}
