/*
 * Hosts a schedule and a search autocomplete bound to the EventCalendarViewModel held in
 * BindingContext. Dragging an appointment runs a chain of checks: status, contact-schedule mode,
 * time conflicts, a past time, the cycle range and day availability. Each rejected drop puts the
 * appointment back at its captured times. A drop that passes these checks and is confirmed is
 * saved through the view model. Load-time handlers style month cells and appointment borders, and
 * changes to view-model properties switch which search controls are visible.
 */
using FFImageLoading.Forms;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.ViewModels;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfSchedule.XForms;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventCalendarPage : ContentPage
	{
		private readonly IEventRepository _eventRepository;


		/// <summary>
		/// Backing field for a bindable property that raises the page's own PropertyChanged on
		/// every set.
		/// </summary>
		private string _ReagendarFecha;
		public string ReagendarFecha
		{
			get { return _ReagendarFecha; }
			set
			{
				_ReagendarFecha = value;
				OnPropertyChanged(nameof(ReagendarFecha));
			}
		}

		private bool _isEditable;
		public bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				_isEditable = value;
				OnPropertyChanged(nameof(IsEditable));
			}
		}
		/// <summary>
		/// Read again from BindingContext on each access, so it is null whenever the context is not
		/// an EventCalendarViewModel.
		/// </summary>
		private EventCalendarViewModel _viewModel => BindingContext as EventCalendarViewModel;

		/// <summary>
		/// Holds the text of the most recent alert or confirmation built by the drop handlers.
		/// </summary>
		public string Mensaje { get; set; }
		private int MeetingsCount { get; set; }
		/// <summary>
		/// The dragged appointment's start and end before the drop. RepositioningAppointment reads
		/// these pair values to restore it.
		/// </summary>
		private DateTime dropOriginalFrom;
		private DateTime dropOriginalTo;
		public EventCalendarPage()
		{
			((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
			NavigationPage.SetHasBackButton(this, false);
			InitializeComponent();


			#region SearchAutoComplete
			// Suggestions are filtered by the test predicate below instead of the control's
			// built-in matching.
			autoComplete.Filter = new SfAutoComplete.SuggestionPredicate<object>(test);
			autoComplete.SelectionChanged += (sender, e) =>
			{
				// Items whose EventId is "0" are ignored here. A real selection narrows the view
				// model's name filter to that event and reloads data.
				if (autoComplete.SelectedItem != null && ((Meeting)autoComplete.SelectedItem).EventId != "0")
				{
					var selected = (Meeting)autoComplete.SelectedItem;
					_viewModel.FilterSearchItem.NameFilter = selected.EventName;
					_viewModel.LoadData();
				}

			};
			#endregion
			schedule.OnAppointmentLoadedEvent += Schedule_OnAppointmentLoadedEvent;

		schedule.VisibleDatesChangedEvent += (sender, e) =>
			{
			};

			schedule.OnMonthCellLoadedEvent += Schedule_OnMonthCellLoadedEvent;
			schedule.MonthInlineAppointmentTapped += Schedule_MonthInlineAppointmentTapped;
			schedule.OnAppointmentLoadedEvent += Schedule_OnAppointmentLoadedEvent;

			// A bug appears only in the iOS
			if (DevicePlatform.iOS == DeviceInfo.Platform)
			{
				schedule.MonthViewSettings.MonthNavigationDirection = MonthNavigationDirections.Vertical;
			}


		}

		private void Handle_Clicked(object sender, EventArgs e)
		{

		}

		private void Handle_Clicked_1(object sender, EventArgs e)
		{
			schedule.ScheduleView = ScheduleView.DayView;
		}

		private void Handle_Clicked_2(object sender, EventArgs e)
		{
			// Week mode is taken from the view model, cast to the schedule's view enum, rather
			// than fixed.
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

		private async void Handle_Clicked_5(object sender, EventArgs e)
		{
		}


		private void Handle_AppointmentDrop(object sender, AppointmentDropEventArgs e)
		{
			e.Cancel = false;
			var appointment = e.Appointment as Meeting;
			// Captured before any branch, because every rejection path below calls
			// RepositioningAppointment, which restores these times.
			dropOriginalFrom = appointment.From;
			dropOriginalTo = appointment.To;

			// The three-y pattern still prints the full year, so a start of 09:30 prints as
			// day/abbreviated-month/four-digit-year followed by 09:30.
			string format = "dd/MMM/yyy HH:mm";
			// Appointments with status DONE or NVIS are cancelled and restored without any
			// message.
			if (string.Equals(appointment.EventStatus, "DONE") || string.Equals(appointment.EventStatus, "NVIS"))
			{
				e.Cancel = true;
				RepositioningAppointment(appointment);
				return;
			}

			// A contact appointment cannot be moved while the session's CCSchedule flag is set.
			if (appointment.EventContact && Global.Default.Sesion.CCSchedule)
			{
				e.Cancel = true;
				RepositioningAppointment(appointment);



				Mensaje = "";
				string Mensaje1 = ((App)Application.Current).ObtenerMensaje("ID0306") ;
				Mensaje = Mensaje1;
				UserDialogs.Instance.AlertAsync(Mensaje);
				return;
			}

			// PROG appointments are refused. Messagerule 0 picks one message id and any other
			// value picks the other, as in the branches below.
			if (appointment.EventStatus == "PROG")
			{
				e.Cancel = true;
				RepositioningAppointment(appointment);

				if (_viewModel.Messagerule == 0)
				{
					Mensaje = "";
					string Mensaje01= ((App)Application.Current).ObtenerMensaje("ID0307") ;
					Mensaje = Mensaje01;
					UserDialogs.Instance.AlertAsync(Mensaje);
				}
				else
				{
					Mensaje = "";
					string Mensaje02 = ((App)Application.Current).ObtenerMensaje("ID0308") ;
					Mensaje = Mensaje02;
					UserDialogs.Instance.AlertAsync(Mensaje);
				}
				return;
			}

			var diags = UserDialogs.Instance;

			// Conflicts are checked only when tolerance is positive. With zero the &&
			// short-circuits and SearchMeetings is never called. The dragged event's id is passed
			// along with the drop time.
			bool conflict = _viewModel.ToleranceInMinutes > 0 && _viewModel.SearchMeetings(e.DropTime, _viewModel.ToleranceInMinutes, appointment.EventId) > 0;
			if (conflict)
			{
				// Deny mode refuses any overlapping drop outright.
				if (_viewModel.OverlapMode == EventOverlapMode.Deny)
				{
					if (_viewModel.Messagerule == 0)
					{
						Mensaje = "";
						string Mensaje03 = ((App)Application.Current).ObtenerMensaje("ID0309") ;
						Mensaje = Mensaje03;
						diags.Alert(Mensaje);
					}
					else
					{
						Mensaje = "";
						string Mensaje04= ((App)Application.Current).ObtenerMensaje("ID0310") ;
						Mensaje = Mensaje04;
						diags.Alert(Mensaje);
					}
					e.Cancel = true;
					RepositioningAppointment(appointment);
					return;
				}
				else if (_viewModel.OverlapMode == EventOverlapMode.Confirm)
				{
					var config = new ConfirmConfig();
					config.Title = "Advertencia";
					if (_viewModel.Messagerule == 0)
					{
						Mensaje = "";
						string Mensaje05 = ((App)Application.Current).ObtenerMensaje("ID0311");
						Mensaje = Mensaje05;
						config.Message = Mensaje;

					}

					else
					{
						Mensaje = "";
						string Mensaje06 = ((App)Application.Current).ObtenerMensaje("ID0312") ;
						Mensaje = Mensaje06;
						config.Message = Mensaje;

					}



					diags.Confirm(config);
					config.OnAction = obj => ReorderLogic(obj, appointment, e.DropTime);

					return;
				}
			}

			// General confirmation for drops with no conflict or an unhandled overlap mode. The
			// message text is used as a format string, with the old start as argument 0 and the
			// drop time as argument 1.
			var config1 = new ConfirmConfig();
			Mensaje = "";
			string Mensaje07 = ((App)Application.Current).ObtenerMensaje("ID0313") ;
			Mensaje = Mensaje07;
			config1.Title = "Advertencia";
			config1.Message = string.Format(Mensaje, appointment.From.ToString(format), e.DropTime.ToString(format));

			diags.Confirm(config1);
			config1.OnAction = obj => ReorderLogic(obj, appointment, e.DropTime);
		}

		/// <summary>
		/// Runs when a confirmation is answered. false restores the appointment. true applies the
		/// remaining checks in order and saves only if all of them pass.
		/// </summary>
		private void ReorderLogic(bool obj, Meeting appointment, DateTime DropTime)
		{
			var diags = UserDialogs.Instance;
			if (!obj)
			{
				RepositioningAppointment(appointment);
				return;
			}
			// Seconds are dropped, so a drop inside the current minute still counts as not in the
			// past.
			var DateTimeNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);

			// La fecha es anterior a la actual no se permite cambiar
			if (DropTime < DateTimeNow)
			{
				Mensaje = "";
				string MensajeWar23 = ((App)Application.Current).ObtenerMensaje("ID0314") ;
				Mensaje = MensajeWar23;
				diags.Alert(Mensaje);
				RepositioningAppointment(appointment);
				return;
			}

			// Stretches the cycle's last day to 23:59:59, so an 18:00 drop on that day is still
			// inside the range. Both cycle dates must have values, or .Value throws
			// InvalidOperationException.
			var CycleEndDate = Global.Default.Sesion.CycleEndDate.Value.Date.Add(new TimeSpan(23, 59, 59));

			if (!((DropTime >= Global.Default.Sesion.CycleStartDate.Value.Date) && (DropTime <= CycleEndDate)))
			{
				Mensaje = "";
				string MensajeWar31 = ((App)Application.Current).ObtenerMensaje("ID0315") ;
				Mensaje = MensajeWar31;
				diags.Alert(Mensaje);
				RepositioningAppointment(appointment);
				return;
			}

			// The view model decides whether the target day can take the event. A false result
			// rejects the drop with a message chosen by Messagerule.
			if (!_viewModel.GetInfoOfDate(DropTime.Date))
			{
				if (_viewModel.Messagerule == 0)
				{
					Mensaje = "";
					string MensajeWar32 = ((App)Application.Current).ObtenerMensaje("ID0316") ;
					Mensaje = MensajeWar32;
					diags.Alert(Mensaje);
				}
				else
				{
					Mensaje = "";
					string MensajeWar33 = ((App)Application.Current).ObtenerMensaje("ID0317") ;
					Mensaje = MensajeWar33;
					diags.Alert(Mensaje);
				}
				RepositioningAppointment(appointment);
				return;
			}
			// Persists the new time. Only this path leaves the appointment where it was dropped.
			_viewModel.SaveReorder(DropTime, appointment.EventId, true);
			var cfg = new ToastConfig("");
			// Messagerule 0 produces the "Visita" wording and any other value produces
			// "Actividad". Both show the new date and time.
			if (_viewModel.Messagerule == 0)
				cfg = new ToastConfig("Visita reagendada para el " + DropTime.ToString("dd/MMM/yyy") +
					" a las " + DropTime.ToString("HH:mm"));
			else
				cfg = new ToastConfig("Actividad reagendada para el " + DropTime.ToString("dd/MMM/yyy") +
					" a las " + DropTime.ToString("HH:mm"));
			cfg.SetPosition(ToastPosition.Top);
			cfg.SetDuration(Constants.ToastDuration);
			cfg.SetBackgroundColor(System.Drawing.Color.FromArgb(12, 131, 193));
			diags.Toast(cfg);

		}

		private bool IsInNonAccessRegion(DateTime dropTime)
		{
			return false;
		}

		/// <summary>
		/// Removing and re-adding the item raises collection-change notifications. This makes the
		/// schedule draw it again at the times it had before the drop. The remove has to come first.
		/// </summary>
		private void RepositioningAppointment(Meeting scheduleAppointment)
		{
			// The cast yields null unless DataSource is an ObservableCollection<Meeting>.
			var appointmentCollection = schedule.DataSource as ObservableCollection<Meeting>;
			appointmentCollection.Remove(scheduleAppointment);
			scheduleAppointment.From = dropOriginalFrom;
			scheduleAppointment.To = dropOriginalTo;
			appointmentCollection.Add(scheduleAppointment);
		}

		/// <summary>
		/// A fresh CellStyle is given to every cell. The cycle start and cycle end days get their
		/// own colours, and when both fall on one day the end colour is applied last and wins.
		/// </summary>
		private void Schedule_OnMonthCellLoadedEvent(object sender, MonthCellLoadedEventArgs args)
		{
			SfSchedule schedule = (SfSchedule)sender;
			args.cellStyle = new CellStyle();

			if (args.date.Date == _viewModel.CycleStartDate)
            {
				args.cellStyle.BackgroundColor = (Color)App.Current.Resources["KangarooColor1"];
				args.cellStyle.TextColor = Color.White;
			}

			if (args.date.Date == _viewModel.CycleEndDate.Date)
			{
				args.cellStyle.BackgroundColor = Color.FromHex("#f97272");
				args.cellStyle.TextColor = Color.White;
			}

			if (args.isToday)
			{
				// This sets the today background on the whole schedule's month settings, not on
				// the cell style.
				schedule.MonthViewSettings.TodayBackground = Color.Gray;
				args.cellStyle.TextColor = Color.White;
			}
		}


		/// <summary>
		/// Tapping an inline month appointment hands it to the view model's GoToEvent.
		/// </summary>
		private void Schedule_MonthInlineAppointmentTapped(object sender, MonthInlineAppointmentTappedEventArgs args)
		{


			if (args.Appointment != null)
			{
				var appointment = args.Appointment as Meeting;
				_viewModel.GoToEvent(appointment);
			}


		}

		/// <summary>
		/// Border rules, in priority order: contact events get red at width 1, virtual calls get
		/// black at width 1, and everything else gets transparent at width 3. An event that is both
		/// a contact and a virtual call is drawn red.
		/// </summary>
		private void Schedule_OnAppointmentLoadedEvent(object sender, AppointmentLoadedEventArgs e)
		{
			if (e.appointment != null)
			{

				var _appointment = e.appointment as Meeting;

				var appointmentStyle = new AppointmentStyle();


				if (_appointment.EventContact)
				{
					appointmentStyle.BorderColor = Color.Red;
					appointmentStyle.BorderWidth = 1;
					e.appointmentStyle = appointmentStyle;
				}
				else if (_appointment.VirtualCall)
				{
					appointmentStyle.BorderColor = Color.Black;
					appointmentStyle.BorderWidth = 1;
					e.appointmentStyle = appointmentStyle;
				}
				else
				{
					appointmentStyle.BorderColor = Color.Transparent;
					appointmentStyle.BorderWidth = 3;
					e.appointmentStyle = appointmentStyle;
				}
			}
		}

		private void OnBackButtonPressed(object sender, EventArgs e)
		{
			_viewModel.CloseCommand();
		}

		/// <summary>
		/// Reloads only when both global flags ask for it, then subscribes to view-model changes if
		/// a view model is bound.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();


			if (Global.Default.ComeFromCalendar && Global.Default.RefreshToCalendar)
			{
				_viewModel.ReloadCommand.Execute("");
			}



			if (_viewModel != null)
			{
				_viewModel.PropertyChanged += _viewModel_PropertyChanged;
			}
		}

		/// <summary>
		/// Only true shows the autocomplete. false or null shows the text box and the search button
		/// instead.
		/// </summary>
		private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SeachAutoFill")
			{
				var hasValue = _viewModel.SeachAutoFill;
				if (hasValue.HasValue && hasValue.Value)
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

		/// <summary>
		/// Clearing the autocomplete text runs AllCommand, which brings back the unfiltered list.
		/// </summary>
		private void autoComplete_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Text")
			{

				if (autoComplete.Text == "")
				{
					_viewModel.AllCommand.Execute("");
				}
			}
		}



		/// <summary>
		/// Suggestion predicate. Items with EventId "0" match any search. Otherwise the match is a
		/// lowercase substring test, so "rev" matches "Review". Any exception, such as a null name
		/// or search, counts as no match, and so does a null item.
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

					string tempItem = ((Meeting)item).EventName.ToLower();
					string tempsearch = search.ToLower();
					if (tempItem.Contains(tempsearch))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				catch
				{
					return false;
				}
			}
			else
				return false;
		}



	}
}
