/*
 * Drives a customer-meeting calendar built on a Syncfusion schedule, with a search box and
 * drag-to-reschedule. The constructor wires the autocomplete filter and selection, the schedule's
 * cell and appointment styling and taps, and shows a loading dialog. OnAppearing attaches the
 * view-model listener that hides that dialog and switches between the two search inputs. A drop
 * goes through Handle_AppointmentDrop, which checks overlaps and then denies the drop or asks for
 * confirmation. The answer reaches ReorderLogic, which checks the cycle dates and call hours and
 * saves through the view model. Any rejected drop is undone by RepositioningAppointment, using the
 * times stored in dropOriginalFrom and dropOriginalTo.
 */
using Acr.UserDialogs;
using DrameVik.Modules;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Syncfusion.SfSchedule.XForms;
using DrameVik.ViewModels;
using Plugin.Connectivity;
using DrameVik.Models;
using Syncfusion.SfAutoComplete.XForms;
using System.Linq;

namespace DrameVik.Views
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCalendarPage : ContentPage
    {
        #region Variables
        public string Mensaje { get; set; }
        /// <summary>
        /// Recast from BindingContext on every access, so it is null unless the context is a
        /// CustomerCalendarViewModel; all handlers except OnAppearing use it without checking.
        /// </summary>
        CustomerCalendarViewModel _viewModel => BindingContext as CustomerCalendarViewModel;

        private IUserDialogs instance = UserDialogs.Instance;

        /// <summary>
        /// These hold a single pair, overwritten at the start of every drop, and are read by
        /// RepositioningAppointment when a drop is rejected or declined.
        /// </summary>
        private DateTime dropOriginalFrom;
        private DateTime dropOriginalTo;
        #endregion

        #region Constructor
        public CustomerCalendarPage()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            autoComplete.Filter = test;
            // This dialog is hidden only in OnViewModelPropertyChanged, once IsLoaded turns true.
            instance.ShowLoading("Cargando", MaskType.Gradient);
            autoComplete.SelectionChanged += (object sender, Syncfusion.SfAutoComplete.XForms.SelectionChangedEventArgs e) =>
            {
                if (autoComplete.SelectedItem != null)
                {
                    // Items whose EventId is "0" always pass the filter in test, but selecting one
                    // leaves the name filter unchanged.
                    if (((Meeting)autoComplete.SelectedItem).EventId != "0")
                    {
                        Meeting item = (Meeting)autoComplete.SelectedItem;
                        // The selected meeting's name becomes the view model's name filter before
                        // LoadData reloads the data.
                        _viewModel.FilterSearchItem.NameFilter = item.EventName;
                        _viewModel.LoadData();
                    }
                }
            };
            schedule.OnMonthCellLoadedEvent += Schedule_OnMonthCellLoadedEvent;
            schedule.MonthInlineAppointmentTapped += Schedule_MonthInlineAppointmentTapped;
            schedule.OnAppointmentLoadedEvent += Schedule_OnAppointmentLoadedEvent;
            
            // On iOS the month view pages horizontally; other platforms keep the schedule's
            // default direction.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                schedule.MonthViewSettings.MonthNavigationDirection = MonthNavigationDirections.Horizontal;
            }
        }
        #endregion       

        #region Virtual Event
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (this._viewModel != null)
            {
                // Attached only when the page appears, so property changes raised before that are
                // not seen here.
                this._viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            // A reload runs only when both global flags are set.
            if (Global.Default.ComeFromCalendar && Global.Default.RefreshToCalendar)
            {
                _viewModel.ReloadCommand.Execute("");
            }
        }
        #endregion
        
        #region Bind Virtual Event
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(CustomerCalendarViewModel.IsLoaded))
            {
                // IsLoaded is nullable; only a true value hides the loading dialog, and false
                // leaves it on screen.
                if (_viewModel.IsLoaded.Value)
                {
                    UserDialogs.Instance.HideLoading();
                }                
            }

            // Exactly one search input is visible: the autocomplete when SeachAutoFill is true,
            // otherwise the text box with its search button.
            if (args.PropertyName == nameof(_viewModel.SeachAutoFill))
            {
                if (_viewModel.SeachAutoFill == true)
                {
                    autoComplete.IsVisible = true;
                    txtSearch.IsVisible = false;
                    SearchBtn.IsVisible = false;
                }
                else
                {
                    autoComplete.IsVisible = false;
                    txtSearch.IsVisible = true;
                    SearchBtn.IsVisible = true;
                }
            }


        }
        #endregion

        #region Events

        private void Handle_Clicked(object sender, EventArgs e)
        {
        }

        private void Handle_Clicked_1(object sender, EventArgs e)
        {
            schedule.ScheduleView = ScheduleView.DayView;
        }

        private void Handle_Clicked_2(object sender, EventArgs e)
        {
            // The view model's WeekView value is cast straight to the ScheduleView enum.
            schedule.ScheduleView = (ScheduleView)_viewModel.WeekView;
        }

        private void Handle_Clicked_3(object sender, EventArgs e)
        {
            schedule.ScheduleView = ScheduleView.MonthView;
        }

        private void Handle_Clicked_4(object sender, EventArgs e)
        {
            schedule.ScheduleView = ScheduleView.TimelineView;
        }

        private void Handle_AppointmentDrop(object sender, AppointmentDropEventArgs e)
        {
            // The drop is accepted by default; only the Deny branch cancels it right away. In the
            // confirm branches the new position shows at once and is rolled back later if the user
            // declines.
            e.Cancel = false;
            var appointment = e.Appointment as Meeting;
            var userDialogs = UserDialogs.Instance;
            dropOriginalFrom = appointment.From;
            dropOriginalTo = appointment.To;

            // Overlap is only checked when the tolerance is above zero. With a tolerance of 0,
            // overlaps is false and the drop goes to the final branch.
            var overlaps = _viewModel.ToleranceInMinutes > 0 && _viewModel.SearchPlans(e.DropTime, _viewModel.ToleranceInMinutes, appointment.EventId) > 0;

            if (overlaps && _viewModel.OverlapMode == EventOverlapMode.Deny)
            {
                Mensaje = "";
                var task = _viewModel.ObtenerMensajesView("ID0329");
                // Reading Result blocks the UI thread until the message text is fetched.
                Mensaje = task.Result;
                userDialogs.Alert(Mensaje);
                e.Cancel = true;
                RepositioningAppointment(appointment);
                return;
            }
            else if (overlaps && _viewModel.OverlapMode == EventOverlapMode.Confirm)
            {
                var confirm = new ConfirmConfig();
                confirm.Title = "Advertencia";
                Mensaje = "";
                var task = _viewModel.ObtenerMensajesView("ID0330");
                Mensaje = task.Result;
                confirm.Message = Mensaje;
                userDialogs.Confirm(confirm);
                confirm.OnAction = (obj) => this.ReorderLogic(obj, appointment, e.DropTime);
            }
            else
            {
                var confirm = new ConfirmConfig();
                confirm.Title = "Advertencia";
                Mensaje = "";
                var task = _viewModel.ObtenerMensajesView("ID0331");
                Mensaje = task.Result;
                confirm.Message = string.Format(Mensaje);
                userDialogs.Confirm(confirm);
                confirm.OnAction = (obj) => this.ReorderLogic(obj, appointment, e.DropTime);
            }
        }

        private void ReorderLogic(bool obj, Meeting appointment, DateTime DropTime)
        {
            var userDialogs = UserDialogs.Instance;
            // If the user declines, the appointment goes back to its stored pre-drop times.
            if (obj == false)
            {
                this.RepositioningAppointment(appointment);
                return;
            }
            else
            {
                DateTime endCycle = Global.Default.Sesion.CycleEndDate.Value.Date;
                // Adding 23:59:59 makes the whole last day of the cycle valid: a drop at 18:30 on
                // the end date is still ≤ the limit. The start is compared against midnight of the
                // first day.
                DateTime now = endCycle.Add(new TimeSpan(23, 59, 59));

                if (DropTime >= Global.Default.Sesion.CycleStartDate.Value.Date && DropTime <= now)
                {
                    DateTime date = new DateTime();
                    string hora = "";

                    try
                    {
                        // The drop time is passed through Extend.RoundToHours, and its time of day
                        // is compared with each call-hour code.
                        date = Extend.RoundToHours(DropTime);

                        var b = 0;
                        foreach (SystemCatalogInfo c in _viewModel.CallHours)
                        {
                            // A code is read as HHmm: "0930" becomes a TimeSpan of 09:30:00 and
                            // matches a rounded time of 09:30.
                            if (new TimeSpan(c.Code.Substring(0, 2).ToIntOrCero(), c.Code.Substring(2, 2).ToIntOrCero(), 0) == date.TimeOfDay)
                            {
                                hora = c.Code;
                                // If several codes match, hora keeps the last one and b counts
                                // them all.
                                b += 1;
                            }
                        }
                        // If the time matches no call hour, the user is alerted and the drop is
                        // rolled back.
                        if (b == 0)
                        {
                            Mensaje = "";
                            var task = _viewModel.ObtenerMensajesView("ID0333");
                            Mensaje = task.Result;
                            userDialogs.Alert(Mensaje);
                            this.RepositioningAppointment(appointment);
                            return;
                        }

                    }
                    catch
                    {
                    }

                    // The unrounded DropTime is sent together with the matched hour code. The
                    // toast shows only on success; a false result shows nothing and does not roll
                    // back the drop.
                    if (_viewModel.SaveReorder(DropTime, appointment.EventId, appointment.CustomerId, true, hora))
                    {
                        ToastConfig toastConfig = new ToastConfig("Planeación del cliente actualizada");
                        toastConfig.SetPosition(ToastPosition.Top);
                        toastConfig.SetDuration(Constants.ToastDuration);
                        toastConfig.SetBackgroundColor(System.Drawing.Color.FromArgb(12, 131, 193));
                        userDialogs.Toast(toastConfig);
                    }
                }
                else
                {
                    Mensaje = "";
                    var task = _viewModel.ObtenerMensajesView("ID0332");
                    Mensaje = task.Result;
                    userDialogs.Alert(Mensaje);
                    this.RepositioningAppointment(appointment);
                    return;
                }
            }
        }
        #endregion

        #region Functions
        private bool IsInNonAccessRegion(DateTime dropTime)
        {
            // Returns false for any drop time.
            return false;
        }


        private void RepositioningAppointment(Meeting scheduleAppointment)
        {
            // Removing and re-adding the same Meeting in the bound collection makes the schedule
            // redraw it from the times it had before the drop.
            var list = this.schedule.DataSource as ObservableCollection<Meeting>;
            list.Remove(scheduleAppointment);
            // These values come from the most recent Handle_AppointmentDrop call.
            scheduleAppointment.From = dropOriginalFrom;
            scheduleAppointment.To = dropOriginalTo;
            list.Add(scheduleAppointment);
        }



        private void Schedule_OnMonthCellLoadedEvent(object sender, MonthCellLoadedEventArgs args)
        {
            SfSchedule schedule = (SfSchedule)sender;
            // Each cell gets a fresh style, so days that match none of the checks below keep plain
            // defaults.
            args.cellStyle = new CellStyle();
            // Start and end days get their own colours. If both fall on the same day, the end-date
            // style wins because it is applied later. Today's cell then also overrides the text
            // colour.
            if (args.date.Date == _viewModel.CycleStartDate)
            {
                args.cellStyle.BackgroundColor = (Xamarin.Forms.Color)Application.Current.Resources["KangarooColor1"];
                args.cellStyle.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["BackgroudHomeColor"];
            }
            if (args.date.Date == _viewModel.CycleEndDate.Date)
            {
                args.cellStyle.BackgroundColor = Xamarin.Forms.Color.FromHex("#f97272");
                args.cellStyle.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["BackgroudHomeColor"];
            }
            if (args.isToday)
            {
                // Sets the schedule-wide today background again each time today's cell loads.
                schedule.MonthViewSettings.TodayBackground = Color.Gray;
                args.cellStyle.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["BackgroudHomeColor"];
            }
        }

        private void Schedule_MonthInlineAppointmentTapped(object sender, MonthInlineAppointmentTappedEventArgs args)
        {
            // Tapping an inline appointment opens that customer through GoToCustomer; a tap with
            // no appointment is ignored.
            if(args.Appointment != null)
            {
                var item = args.Appointment as Meeting;
                _viewModel.GoToCustomer(item);
            }
        }

        private void Schedule_OnAppointmentLoadedEvent(object sender, AppointmentLoadedEventArgs e)
        {
            if (e.appointment != null)
            {
                Meeting item = e.appointment as Meeting;
                AppointmentStyle customApptstyle = new AppointmentStyle();

                // Meetings with EventContact get a thin red border; all others get a transparent
                // border 3 wide.
                if (item.EventContact == true)
                {
                    customApptstyle.BorderColor = Xamarin.Forms.Color.Red;
                    customApptstyle.BorderWidth = 1;
                    e.appointmentStyle = customApptstyle;
                }
                else
                {
                    customApptstyle.BorderColor = Xamarin.Forms.Color.Transparent;
                    customApptstyle.BorderWidth = 3;
                    e.appointmentStyle = customApptstyle;
                }                
            }
        }


        #endregion

        #region Search Filter
        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            // The page's back button closes the page through the view model's CloseCommand.
            _viewModel.CloseCommand();
        }
        #endregion

        #region AutoComplete

        private void autoComplete_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clearing the autocomplete text runs AllCommand, which brings back the unfiltered
            // list.
            if (e.PropertyName == nameof(SfAutoComplete.Text) && autoComplete.Text == "")
            {
                _viewModel.AllCommand.Execute("");
            }
        }

        /// <summary>
        /// Filter delegate for the autocomplete. A null item gives false, and EventId "0" gives
        /// true for any search. Otherwise it matches a case-insensitive substring: "nor" matches
        /// "Zona Norte".
        /// </summary>
        public bool test(string search, object item)
        {
            if (item != null)
            {
                if (((Meeting)item).EventId == "0")
                {
                    return true;
                }

                try
                {
                    string compareFirst = ((Meeting)item).EventName.ToLower();
                    string SearchValue = search.ToLower();

                    if (compareFirst.Contains(SearchValue) == true)
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
