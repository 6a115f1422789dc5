/*
 * Runs the shared work of the app's screens: a bound-property base that raises PropertyChanged, a
 * busy flag, helpers for loading lists and opening tapped rows, and the full manual sync.
 * SyncAndInit guards one sync at a time and calls SyncDataToServer, which first pushes each
 * pending local change log row to the API, then GPS points, then pulls server data, optionally
 * rebuilds statistics, records a sync history row and pushes it. Progress moves through fixed
 * milestones (2 to 60 while pushing, then 70, 80, 90, 100) on both this instance and the view
 * model passed in. Almost every path reads the shared Global.Default.Sesion, so a session must
 * exist before most members are used; failures are reported through AnalyticsService and rethrown
 * with a numbered "NNN|" or "Error 1NN" message.
 */
namespace DrameVik.ViewModels
{
	using Acr.UserDialogs;
	using DrameVik.Models;
	using DrameVik.Modules;
	using DrameVik.Repositories;
	using DrameVik.Services;
	using Newtonsoft.Json;
	using Plugin.Connectivity;
	using Realms;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Net.Http;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;
	using Xamarin.Forms;
	/// <summary>
	/// Derived view models implement Init; SyncAndInit calls it again after every sync attempt,
	/// failed or not, so it must be safe to run repeatedly.
	/// </summary>
	public abstract class BaseViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// A new Realm-backed repository per view model, used only to look up system message texts
		/// by id.
		/// </summary>
		readonly IDefaultRepository _defaultRepository = new RealmDefaultRepository();
		bool _isBusy;
		string _lastSync;
		bool _isEditable;
		bool _IsbusySync;
		bool _CompleteWithError;
		/// <summary>
		/// Acciones asíncronas del view model
		/// </summary>
		/// <returns>Tarea de ejecución</returns>
		public abstract Task Init();
		/// <summary>
		/// Evento de cambio de propiedad
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected INavService NavService { get; private set; }
		protected IAnalyticsService AnalyticsService { get; private set; }
		/// <summary>
		/// Holds the text of the last message read by ObtenerMensajes; it keeps its old value when
		/// no message matches.
		/// </summary>
		public string descripcion { get; set; }
		/// <summary>
		/// The setter raises PropertyChanged on every assignment, even for the same value, and then
		/// calls OnIsBusyChanged so subclasses can react.
		/// </summary>
		public bool IsBusy
		{
			get => _isBusy;
			set
			{
				_isBusy = value;
				OnPropertyChanged();
				OnIsBusyChanged();
			}
		}
		
		/// <summary>
		/// Set once in either constructor from UserDialogs.Instance and shared by all alert, toast
		/// and loading calls below.
		/// </summary>
		protected Acr.UserDialogs.IUserDialogs Dialogs { get; }

		protected BaseViewModel(INavService navService, IAnalyticsService analyticsService)
		{
			NavService = navService;
			AnalyticsService = analyticsService;
			Dialogs = UserDialogs.Instance;
		}

		/// <summary>
		/// With this constructor AnalyticsService stays null.
		/// </summary>
		protected BaseViewModel(INavService navService)
		{
			NavService = navService;
			Dialogs = UserDialogs.Instance;
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
			=> PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		/// <summary>
		/// Empty hook run after each IsBusy assignment.
		/// </summary>
		protected virtual void OnIsBusyChanged() { }
		/// <summary>
		/// True only when a session exists and its CycleID has a value above zero; null session,
		/// missing CycleID and zero or negative ids all give false.
		/// </summary>
		public bool ThereIsACycle
		{
			get
			{
				if (Global.Default.Sesion != null)
				{
					if (Global.Default.Sesion.CycleID.HasValue)
					{
						return Global.Default.Sesion.CycleID.Value > 0;
					}
				}
				return false;
			}
        }
		/// <summary>
		/// Propiedad que indica si debe o no cargar información, verifica si se puede identificar la sesión correcta.
		/// </summary>
		public bool ItShouldLoad
		{
			get
			{
				if (Global.Default.Sesion != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Sincronizador de información por clave en nube
		/// </summary>
		/// <returns></returns>
		[Obsolete("Fue el primer método de sincronización, no debe utilizarse")]
		protected async Task SyncData(int type = 0)
		{
			// Offline: every message stored under ID0105 is shown one after another and nothing is
			// synced.
			if (!CrossConnectivity.Current.IsConnected)
			{
                var resDetail = _defaultRepository.GetSystemMessage("ID0105", "", 0);
                foreach (SystemMessageDescriptionModel item in resDetail)
                {
                	await Dialogs.AlertAsync(item.Description);
                }                
                return;
			}

			SyncService syncService = new SyncService();
			// Context attached to the error report if the sync throws; reading TerritoryID here
			// needs a non-null session.
			var dictionary = new Dictionary<string, string>
			{
				{"Territorio", Global.Default.Sesion.TerritoryID.ToString()}
			};
			var start = DateTime.Now;
			try
			{
				await syncService.Sync(Global.Default.Sesion.TerritoryID, type);
				// Refreshes LastSync from the history just written by the sync.
				LoadSyncInfo();
			}
			catch (Exception e)
			{
				AnalyticsService.TrackError(e, dictionary);
                var resDetail = _defaultRepository.GetSystemMessage("ID0106", "", 0);
                foreach (SystemMessageDescriptionModel item in resDetail)
                {
                	await Dialogs.AlertAsync(item.Description+e.Message,"Aviso");
                }
				// On failure the method returns here, after the finally block has cleared IsBusy,
				// so sample data is only loaded after a successful sync.
				return;
			}
			finally
			{
				// Runs on success and on failure, so IsBusy is always cleared even though this
				// method never sets it.
				IsBusy = false;
			}
			// Only type 0 loads sample data; if the full loader throws, the thread-pool variant
			// without coverage data is tried instead.
			if (type == 0)
			{
				try
				{
					await SetSampleData();
				}
				catch
				{
					await SetSampleData2();
				}
			}
		}

		/// <summary>
		/// Builds the analytics context for an error report; it dereferences Global.Default.Sesion,
		/// so it throws when there is no session.
		/// </summary>
		protected Dictionary<string, string> GetKeyValuePairs(string sModule = "")
		{
			return new Dictionary<string, string>() {
				{ "ModuloOpcion", sModule },
				{ "Servicio", Global.Default.Sesion.Service },
				{ "Territorio", Global.Default.Sesion.TerritoryID.ToString() },
			};
		}

		/// <summary>
		/// Turns the last sync history time into text for LastSync; if reading the history throws,
		/// the error is tracked and the text stays "N/D".
		/// </summary>
		public void LoadSyncInfo()
		{
			string value = "N/D";
			try
			{
                SyncService service = new SyncService();
                DateTime? lastSync = service.GetLastEvent().SynchronizationDatetime.ToSafeDateTime4();                
                value = "Última Sinc:{0} a las {1}";
                // Throws when the last event has no date; the catch below then leaves "N/D".
                TimeSpan timeSpan = System.DateTime.Now - lastSync.Value;

                // An hour or more ago shows "Today", "Yesterday" or the date in
                // Global.Default.DateFormat, plus the time in 12-hour format; e.g. a sync at 09:15
                // yesterday gives "Última Sinc:Ayer a las 09:15 AM" for the current culture's AM
                // designator.
                if (timeSpan.TotalMinutes >= 65)
                {
                    DateTime dtValue = (DateTime)lastSync;

                    if (dtValue >= DateTime.Now.Date && dtValue <= DateTime.Now.Date.Add(new TimeSpan(23, 59, 59))) //se hizo hoy
                    {
                        value = string.Format(value, "Hoy", ((DateTime)lastSync).ToString("hh:mm tt"));
                    }
                    else if (dtValue >= DateTime.Now.Date.AddDays(-1) && dtValue <= DateTime.Now.Date.AddDays(-1).Add(new TimeSpan(23, 59, 59))) //se hizo ayer
                    {
                        value = string.Format(value, "Ayer", ((DateTime)lastSync).ToString("hh:mm tt"));
                    }
                    else
                    {
                        value = string.Format(value, ((DateTime)lastSync).ToString(Global.Default.DateFormat), ((DateTime)lastSync).ToString("hh:mm tt"));
                    }
                }
                else if (timeSpan.Minutes == 0) //minutos
                {
                    value = "Hace un momento";
                }
                else if (timeSpan.Minutes == 1) //minutos
                {
                    value = "Hace 1 minuto";
                }
                else if (timeSpan.Minutes >= 28 && timeSpan.Minutes <= 32)
                {
                    value = "Hace media hora";
                }
                else if (timeSpan.Minutes >= 55 && timeSpan.Minutes <= 64)
                {
                    value = "Hace 1 hora";
                }
                else
                {// minutos
                    value = string.Format("Hace {0} minutos", timeSpan.Minutes);
                }
            }
			catch (Exception ex)
			{
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Actualizar última fecha de sync"));
			}
			// Assigned after the try so the bound text changes both on success and on failure.
			LastSync = value;
		}

		public string LastSync
		{
			get => _lastSync;
			set
			{
				_lastSync = value;
				OnPropertyChanged();
			}
		}
        /// <summary>
        /// Returns the description of the last matching message, or the previous descripcion when
        /// the repository returns none.
        /// </summary>
        public async Task<string> ObtenerMensajes(string id)
        {
            List<SystemMessageDescriptionModel> tr = _defaultRepository.GetSystemMessage(id, "", 0);
        	foreach (SystemMessageDescriptionModel item in tr)
        	{
        		descripcion = item.Description;
        	}
            return descripcion;
        }
		/// <summary>
		/// Resolver info de ejemplo
		/// </summary>
		/// <returns></returns>
		public async Task SetSampleData(bool otherThread = false)
		{
			// Sample and material data are loaded in separate try blocks so a failure of one is
			// tracked and the other still runs.
			SyncService syncService = new SyncService();
			try
			{
				await syncService.SetSampleData();
			}
			catch (Exception ex)
			{
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener SampleData"));
			}
			try
			{
				await syncService.SetMaterialData();
			}
			catch (Exception ex)
			{
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener MaterialData"));
			}
			// The two coverage loads are not guarded, so their exceptions reach the caller.
			await syncService.SetCoberturaClientesData();
			await syncService.SetcoberturaByCategoriaData();
		}
        /// <summary>
		/// Resolver info de ejemplo 2
		/// </summary>
		/// <returns></returns>
        public async Task SetSampleData2()
        {
            // Same two loads as SetSampleData, run on the thread pool and without the coverage
            // steps; every error inside is tracked, not thrown.
            await Task.Run(async () =>
            {
                SyncService syncService = new SyncService();
                try
                {
                    await syncService.SetSampleData();
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener SampleData"));
                }
                try
                {
                    await syncService.SetMaterialData();
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener MaterialData"));
                }
            }
            );
        }
		public bool IsEditable
		{
			get => _isEditable;
			set
			{
				_isEditable = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Checks whether the session still allows saving and prompts the user to sync; returns
		/// false only when saving events, or in the else path saving customers, is disabled. A
		/// MaxEnableSaveEvents of zero skips every check and returns true without any message.
		/// </summary>
		protected async Task<bool> AskForSyncInfo()
		{
			if (Global.Default.Sesion.MaxEnableSaveEvents == 0)
			{
				return true;
			}
			ToastConfig toastConfig = new ToastConfig("Se le sugiere sincronizar información antes de seguir registrando visitas");
			toastConfig.SetPosition(ToastPosition.Bottom);
			toastConfig.SetDuration(Constants.ToastDuration);
			// Three-argument FromArgb builds a fully opaque RGB colour for the toast background.
			toastConfig.SetBackgroundColor(System.Drawing.Color.FromArgb(241, 126, 58));
			// When event saving is enabled and should be notified, only the bottom toast is shown
			// and the customer flags are never checked.
			if (Global.Default.Sesion.NotifySaveEvents && Global.Default.Sesion.EnableSaveEvents)
			{
				Dialogs.Toast(toastConfig);
			}
			else
			{
				if (!Global.Default.Sesion.EnableSaveEvents)
				{
                    // Each message stored under ID0107 is awaited in turn before false is
                    // returned.
                    var resDetail = _defaultRepository.GetSystemMessage("ID0107", "", 0);
                    foreach (SystemMessageDescriptionModel item in resDetail)
                    {
                    	await Dialogs.AlertAsync(item.Description);
                    }
					return false;
				}
				if (Global.Default.Sesion.NotifySaveCustomers && Global.Default.Sesion.EnableSaveCustomers)
				{
					ToastConfig toastConfig2 = new ToastConfig("Se le sugiere sincronizar información antes de seguir actualizando clientes");
					toastConfig2.SetPosition(ToastPosition.Top);
					toastConfig2.SetDuration(Constants.ToastDuration);
					toastConfig2.SetBackgroundColor(System.Drawing.Color.FromArgb(241, 126, 58));
					Dialogs.Toast(toastConfig2);
				}
				else if (!Global.Default.Sesion.EnableSaveCustomers)
				{
                    var resDetail = _defaultRepository.GetSystemMessage("ID0108", "", 0);
                    foreach (SystemMessageDescriptionModel item in resDetail)
                    {
                    	await Dialogs.AlertAsync(item.Description);
                    }
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same decision as AskForSyncInfo but synchronous: Dialogs.Alert is not awaited, so false
		/// is returned while the alerts are still on screen, and the messages come from ID0109 and
		/// ID0110 instead.
		/// </summary>
		protected bool AskForSyncInfo2()
		{
			if (Global.Default.Sesion.MaxEnableSaveEvents == 0)
			{
				return true;
			}
			ToastConfig visitsToast = new ToastConfig("Se le sugiere sincronizar información antes de seguir registrando visitas");
			visitsToast.SetPosition(ToastPosition.Bottom);
			visitsToast.SetDuration(Constants.ToastDuration);
			visitsToast.SetBackgroundColor(System.Drawing.Color.FromArgb(241, 126, 58));
			if (Global.Default.Sesion.NotifySaveEvents && Global.Default.Sesion.EnableSaveEvents)
			{
				Dialogs.Toast(visitsToast);
				// Returns early so this branch ends like the if branch of AskForSyncInfo.
				return true;
			}
			if (!Global.Default.Sesion.EnableSaveEvents)
			{
				foreach (SystemMessageDescriptionModel message in _defaultRepository.GetSystemMessage("ID0109", "", 0))
				{
					Dialogs.Alert(message.Description);
				}
				return false;
			}
			if (Global.Default.Sesion.NotifySaveCustomers && Global.Default.Sesion.EnableSaveCustomers)
			{
				ToastConfig customersToast = new ToastConfig("Se le sugiere sincronizar información antes de seguir actualizando clientes");
				customersToast.SetPosition(ToastPosition.Top);
				customersToast.SetDuration(Constants.ToastDuration);
				customersToast.SetBackgroundColor(System.Drawing.Color.FromArgb(241, 126, 58));
				Dialogs.Toast(customersToast);
			}
			else if (!Global.Default.Sesion.EnableSaveCustomers)
			{
				foreach (SystemMessageDescriptionModel message in _defaultRepository.GetSystemMessage("ID0110", "", 0))
				{
					Dialogs.Alert(message.Description);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Starts at -1, before any sync has reported progress; SyncDataToServer sets it from 2 to
		/// 100.
		/// </summary>
		double _progress = -1f;
        public double progress
        {
        	get => _progress;
        	// Raises PropertyChanged only when the value actually changes.
        	set
        	{
	        	if (_progress != value)
        		{
					_progress = value;
        			OnPropertyChanged();
                }
        	}
        }

        /// <summary>
        /// Guard flag for SyncAndInit: true while a sync is running.
        /// </summary>
        public bool IsBusySync
        {
        	get => _IsbusySync;
        	set
        	{
	        	if (_IsbusySync != value)
        		{
					_IsbusySync = value;
        			OnPropertyChanged();
                }
        	}
        }

        /// <summary>
        /// Starts as true; nothing in this class assigns it.
        /// </summary>
        bool _BeginSync = true;
        public bool BeginSync
        {
        	get => _BeginSync;
        	set
        	{
	        	if (_BeginSync != value)
        		{
					_BeginSync = value;
        			OnPropertyChanged();
                }
        	}
        }

        /// <summary>
        /// Plain property without change notification; SyncAndInit fills it with the last sync
        /// failure message.
        /// </summary>
        public string SyncMessageError { get; set; }

        public bool CompleteWithError
        {
        	get =>	_CompleteWithError;
            set
            {
	        	if (_CompleteWithError != value)
        		{
					_CompleteWithError = value;
        			OnPropertyChanged();
                }
        	}
        }

		/// <summary>
		/// Sets a property's field and tells the view, unless the value is the same.
		/// </summary>
		protected bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
		{
			// Uses the type's default equality, so for reference types without an Equals override
			// only the same instance counts as unchanged; returns whether the field was replaced.
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			OnPropertyChanged(name);
			return true;
		}

		/// <summary>
		/// Replaces a bound collection's items.
		/// </summary>
		protected static void Fill<T>(ObservableCollection<T> target, IEnumerable<T> items)
		{
			// Clear then one Add per item, so a bound ObservableCollection raises a reset followed
			// by an add event for each item.
			target.Clear();
			foreach (var item in items)
			{
				target.Add(item);
			}
		}

		/// <summary>
		/// Fills items with what read gives, under the loading dialog; a failure is shown as an
		/// incidence. False when busy or when read failed.
		/// </summary>
		protected bool LoadItems<T>(ICollection<T> items, Func<IEnumerable<T>> read)
		{
			// A second call while a load runs returns false at once and leaves items untouched.
			if (IsBusy) return false;
			IsBusy = true;
			// Cleared before reading, so a read that throws part way leaves the items added so far
			// in the list.
			items.Clear();
			Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
			bool loaded = false;
			try
			{
				foreach (var item in read())
				{
					items.Add(item);
				}
				loaded = true;
			}
			catch (Exception ex)
			{
				// Any exception from read or from adding is shown with its message; loaded stays
				// false.
				Dialogs.Alert("Incidencia:" + ex.Message);
			}
			// Runs after the catch, so the loading dialog and IsBusy are reset whether or not read
			// succeeded.
			Dialogs.HideLoading();
			IsBusy = false;
			return loaded;
		}

		/// <summary>
		/// A list's tapped row: unless busy, open runs with it and the selection is cleared.
		/// </summary>
		protected void OpenSelected<T>(ref T selected, T value, Action<T> open) where T : class
		{
			// Picking the row already held does nothing.
			if (selected == value) return;
			selected = value;
			// A null pick or a pick while busy is kept in selected without opening anything.
			if (selected == null || IsBusy) return;
			open(selected);
			// Clearing the caller's field lets the same row be tapped again; this helper raises no
			// PropertyChanged for it.
			selected = null;
		}

		/// <summary>
		/// The home screens' sync button: one sync at a time, its failure shown and kept in
		/// CompleteWithError/SyncMessageError, then the screen read again.
		/// </summary>
		protected async Task SyncAndInit()
		{
			// Returns at once if a sync is already running, so a repeated tap starts nothing.
			if (IsBusySync)
				return;
			IsBusySync = true;
			CompleteWithError = false;
			try
			{
				// Passes itself as the second progress target, so both updates land on this
				// instance.
				await SyncDataToServer(this);
			}
			catch (Exception ex)
			{
				CompleteWithError = true;
				SyncMessageError = ex.Message;
				// The shown message is the exception text as thrown, including any "NNN|" code
				// prefix from SyncDataToServer.
				await Dialogs.AlertAsync(ex.Message, "Aviso");
			}
			finally
			{
				IsBusySync = false;
			}
			// Runs after success and after a handled failure, so the screen is reloaded with
			// whatever data was saved.
			await Init();
		}

		/// <summary>
		/// Pushes local changes, pulls server data and records the sync; any step that throws stops
		/// the rest, so rows already uploaded stay marked while later ones wait for the next run.
		/// Callers must have a session, since its Service and TerritoryID build the URLs and
		/// requests.
		/// </summary>
		public async Task SyncDataToServer(BaseViewModel otherVm)
		{
			DateTime dtSart = System.DateTime.Now;
			var _eventService = new DBService(DBService.GetRealmInstance());
			var _syncHistoryService = new SyncHistoryService();
			var _sync = new SyncService();
			// Header sent only with the final history push below.
			IDictionary<string, string> _headers = new Dictionary<string, string>
			{
				{
					"crm-api-version",
					"1.0.0"
				}
			};
			// Both endpoints come from format strings in Constants filled with the session's
			// Service; new Uri throws if the result is not a valid absolute URI.
			var sService_url_Pull = string.Format(Constants.UrlPullSync, Global.Default.Sesion.Service);
			var sService_url_Push = string.Format(Constants.UrlPushSync, Global.Default.Sesion.Service);
			Uri urlPull = new Uri(sService_url_Pull);
			Uri urlPush = new Uri(sService_url_Push);
			int TerritoryId = Global.Default.Sesion.TerritoryID;
			SyncArray entry = new SyncArray
			{
				Territory = TerritoryId
			};
			SyncArray array;
			// The previous sync, if any, sets Since and SinceDateTime on the pull request; without
			// one the request carries only the territory.
			KSynchronizationHistory lastEvent = _syncHistoryService.GetLastEvent();
			DateTimeOffset value = DateTimeOffset.MinValue;
			if (lastEvent != null)
			{
				entry.Since = Convert.ToString(lastEvent.SynchronizationDatetime);
				entry.SinceDateTime = value = lastEvent.SynchronizationDatetime.Value;
			}
			ApiService syncService = new ApiService();
			// Only rows not yet uploaded are fetched (argument false); a null result or an empty
			// array skips the whole push loop.
			var log = _eventService.GetEntitiesIndexToUpload(false);
			if (log != null && log.EntityLogArray.Length > 0)
			{
				// Spreads 58 points of progress over the rows, so pushing moves from 2 to 60; e.g.
				// 4 rows give a step of 14.5 and the values 16.5, 31, 45.5, 60.
				double step = 58d / log.EntityLogArray.Length;
				progress = 2;
				otherVm.progress = 2;
				EntitySynLogModel[] entityLogArray = log.EntityLogArray;
				foreach (EntitySynLogModel logRow in entityLogArray)
				{
                    // Checked before every row, so losing the connection mid-loop stops the push
                    // with code 101.
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        throw new Exception("101|Error en push sync, pérdida de conexión");
                    }

                    CustomerEntry customer;
					SafeCustomerEntry sr;
					// Each branch below follows one pattern: read the local entity for the row,
					// attach the row as its sync log, post it, and on a non-null response mark the
					// entity and the log row uploaded. A missing local entity skips the row
					// silently; a row of an unlisted type is also skipped; any error is tracked
					// and rethrown with the branch's own number.
					if (logRow.Type == Constants.SYNC_ALTA_CLIENTE || logRow.Type == Constants.SYNC_EDICION_CLIENTE)
					{
						customer = _eventService.GetCustomerToPost(logRow.CrmEntityId, null, logRow.RowChanges);
						if (customer != null)
						{
							try
							{
								customer.SyncLogEntry = logRow.ToKEntitySyncLog();
								// The snapshot is taken before posting, and it, not the server
								// response, is what SaveCustomerUploaded2 stores.
								sr = customer.ToSafeCustomerEntry();
								CustomerEntry result = await syncService.SaveCustomer(customer);
								if (result != null)
								{
                                    _eventService.SaveCustomerUploaded2(sr); 
									// The cast to DateTimeOffset throws if the response has no
									// UploadedDate; that lands in the catch and becomes "Error
									// 102".
									_eventService.SaveLogUploaded(result.SyncLogEntry.EntityLogId, result.SyncLogEntry.IsUploaded, (DateTimeOffset)result.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex2)
							{
								AnalyticsService.TrackError(ex2, GetKeyValuePairs("Sync102 Alta/edicion"));
								throw new Exception("Error 102");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_INACTIVAR_CLIENTE || logRow.Type == Constants.SYNC_REACTIVAR_CLIENTE || logRow.Type == Constants.SYNC_GPS_CLIENTE)
					{
						// Status and GPS changes use the same customer endpoint as create/edit,
						// but the entity is read through GetCustomerStatusToPost.
						customer = _eventService.GetCustomerStatusToPost(logRow.CrmEntityId, null, logRow.RowChanges);
						if (customer != null)
						{
							try
							{
								customer.SyncLogEntry = logRow.ToKEntitySyncLog();
								sr = customer.ToSafeCustomerEntry();
								CustomerEntry result2 = await syncService.SaveCustomer(customer);
								if (result2 != null)
								{
                                    _eventService.SaveCustomerUploaded2(sr);
                                    _eventService.SaveLogUploaded(result2.SyncLogEntry.EntityLogId, result2.SyncLogEntry.IsUploaded, (DateTimeOffset)result2.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex3)
							{
								AnalyticsService.TrackError(ex3, GetKeyValuePairs("Sync103 act/inac cliente"));
								throw new Exception("Error 103");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_REGISTRO_VISITA || logRow.Type == Constants.SYNC_REGISTRO_NO_VISITADO)
					{
						// Visited and not-visited registrations share SaveEvent; rescheduling and
						// the VP/VC change below use SaveEventStatus instead.
						EventEntry eventEntry = _eventService.GetEventToPost(logRow.CrmEntityId);
						if (eventEntry != null)
						{
							try
							{
								eventEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								EventEntry result3 = await syncService.SaveEvent(eventEntry);
								if (result3 != null)
								{
									_eventService.SaveEventUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result3.SyncLogEntry.EntityLogId, result3.SyncLogEntry.IsUploaded, (DateTimeOffset)result3.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex4)
							{
								AnalyticsService.TrackError(ex4, GetKeyValuePairs("Sync104 visita"));
								throw new Exception("Error 104");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_VISITA_REAGENDADA || logRow.Type == Constants.SYNC_VISITA_CAMBIO_VP_VC)
					{
						EventEntry eventEntry2 = _eventService.GetEventToPost(logRow.CrmEntityId);
						if (eventEntry2 != null)
						{
							try
							{
								eventEntry2.SyncLogEntry = logRow.ToKEntitySyncLog();
								EventEntry result4 = await syncService.SaveEventStatus(eventEntry2);
								if (result4 != null)
								{
									_eventService.SaveEventUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result4.SyncLogEntry.EntityLogId, result4.SyncLogEntry.IsUploaded, (DateTimeOffset)result4.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex5)
							{
								AnalyticsService.TrackError(ex5, GetKeyValuePairs("Sync105 reagendar"));
								throw new Exception("Error 105");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_ACEPTAR_MUESTRAS)
					{
						SampleEntry sampleEntry = _eventService.GetSampleShipmentToPost(logRow.CrmEntityId);
						if (sampleEntry != null)
						{
							try
							{
								sampleEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								SampleEntry result5 = await syncService.SaveSample(sampleEntry);
								if (result5 != null)
								{
									_eventService.SaveSampleShipmentUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result5.SyncLogEntry.EntityLogId, result5.SyncLogEntry.IsUploaded, (DateTimeOffset)result5.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex6)
							{
								AnalyticsService.TrackError(ex6, GetKeyValuePairs("Sync106 aceptar muestras"));
								throw new Exception("Error 106");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_ACEPTAR_MATERIAL)
					{
						MaterialEntry materialEntry = _eventService.GetMaterialShipmentToPost(logRow.CrmEntityId);
						if (materialEntry != null)
						{
							try
							{
								materialEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								MaterialEntry result6 = await syncService.SaveMaterial(materialEntry);
								if (result6 != null)
								{
									_eventService.SaveMaterialShipmentUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result6.SyncLogEntry.EntityLogId, result6.SyncLogEntry.IsUploaded, (DateTimeOffset)result6.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex7)
							{
								AnalyticsService.TrackError(ex7, GetKeyValuePairs("Sync107 aceptar material"));
								throw new Exception("Error 107");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_LEER_MENSAJE)
					{
						// Message rows store a string id that ToInt converts both for reading and
						// for marking the message uploaded.
						MessageEntry messageEntry = _eventService.GetMessageEntry(logRow.CrmEntityId.ToInt());
						if (messageEntry != null)
						{
							try
							{
								messageEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								MessageEntry result7 = await syncService.SaveReadMessage(messageEntry);
								if (result7 != null)
								{
									_eventService.SaveMessageUploaded(logRow.CrmEntityId.ToInt());
									_eventService.SaveLogUploaded(result7.SyncLogEntry.EntityLogId, result7.SyncLogEntry.IsUploaded, (DateTimeOffset)result7.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex8)
							{
								AnalyticsService.TrackError(ex8, GetKeyValuePairs("Sync108 leer mensaje"));
								throw new Exception("Error 108");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_GUARDAR_VALORES_USUARIO)
					{
						UserInfoEntry userInfoEntry = _eventService.GetUserInfoEntry(logRow.CrmEntityId);
						if (userInfoEntry != null)
						{
							try
							{
								userInfoEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								UserInfoEntry result8 = await syncService.SaveUser(userInfoEntry);
								if (result8 != null)
								{
									_eventService.SaveUserInfoUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result8.SyncLogEntry.EntityLogId, result8.SyncLogEntry.IsUploaded, (DateTimeOffset)result8.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex9)
							{
								AnalyticsService.TrackError(ex9, GetKeyValuePairs("Sync109 datos de usuario"));
								throw new Exception("Error 109");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_NUEVA_ACTVIDAD)
					{
						ActivityEntry activityEntry = _eventService.GetActivityEntry(logRow.CrmEntityId);
						if (activityEntry != null)
						{
							try
							{
								activityEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								ActivityEntry result9 = await syncService.SaveActivity(activityEntry);
								if (result9 != null)
								{
									_eventService.SaveActivityUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result9.SyncLogEntry.EntityLogId, result9.SyncLogEntry.IsUploaded, (DateTimeOffset)result9.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex10)
							{
								AnalyticsService.TrackError(ex10, GetKeyValuePairs("Sync110 registrar actividad"));
								throw new Exception("Error 110");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_NOTA_CLIENTE)
					{
						CustomerNoteEntry customer3 = _eventService.GetCustomerNoteEntry(logRow.CrmEntityId);
						if (customer3 != null)
						{
							try
							{
								customer3.SyncLogEntry = logRow.ToKEntitySyncLog();
								CustomerNoteEntry result10 = await syncService.SaveCustomerNote(customer3);
								if (result10 != null)
								{
									_eventService.SaveCustomerNoteUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result10.SyncLogEntry.EntityLogId, result10.SyncLogEntry.IsUploaded, (DateTimeOffset)result10.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex11)
							{
								AnalyticsService.TrackError(ex11, GetKeyValuePairs("Sync111 nota cliente"));
								throw new Exception("Error 111");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_NOTA_VISITA_ADICIONAL)
					{
						EventNoteClarificationEntry eventNoteClarification = _eventService.GetEventNoteClarificationByID(logRow.CrmEntityId);
						if (eventNoteClarification != null)
						{
							try
							{
								eventNoteClarification.SyncLogEntry = logRow.ToKEntitySyncLog();
								EventNoteClarificationEntry result11 = await syncService.SaveEventNoteClarification(eventNoteClarification);
								if (result11 != null)
								{
									_eventService.SaveEventNoteClarificationUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result11.SyncLogEntry.EntityLogId, result11.SyncLogEntry.IsUploaded, (DateTimeOffset)result11.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex12)
							{
								AnalyticsService.TrackError(ex12, GetKeyValuePairs("Sync112 nota visita"));
								throw new Exception("Error 112");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_PLAN_REAGENDADO)
					{
						// Plan reschedules are read through GetCustomerPlanToPost and then take
						// the same customer upload path as create/edit.
						customer = _eventService.GetCustomerPlanToPost(logRow.CrmEntityId, null, logRow.RowChanges);
						if (customer != null)
						{
							try
							{
								customer.SyncLogEntry = logRow.ToKEntitySyncLog();
								sr = customer.ToSafeCustomerEntry();
								CustomerEntry result12 = await syncService.SaveCustomer(customer);
								if (result12 != null)
								{
                                    _eventService.SaveCustomerUploaded2(sr);
									_eventService.SaveLogUploaded(result12.SyncLogEntry.EntityLogId, result12.SyncLogEntry.IsUploaded, (DateTimeOffset)result12.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex13)
							{
								AnalyticsService.TrackError(ex13, GetKeyValuePairs("Sync113 call plan"));
								throw new Exception("Error 113");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_LOG_CONTACTO_CLIENTE)
					{
						CustomerContactLogEntry customerContactLog = _eventService.GetCustomerContactLogEntry(logRow.CrmEntityId);
						if (customerContactLog != null)
						{
							try
							{
								customerContactLog.SyncLogEntry = logRow.ToKEntitySyncLog();
								CustomerContactLogEntry result13 = await syncService.SaveCustomerContactLog(customerContactLog);
								if (result13 != null)
								{
									_eventService.SaveCustomerContactLogUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result13.SyncLogEntry.EntityLogId, result13.SyncLogEntry.IsUploaded, (DateTimeOffset)result13.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex14)
							{
								AnalyticsService.TrackError(ex14, GetKeyValuePairs("Sync114 log contacto"));
								throw new Exception("Error 114");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_CUSTOMER_RELATIONSHIP)
					{
						CustomerRelationEntry customerRelationEntry = _eventService.GetCustomerRelationEntry(logRow.CrmEntityId);
						if (customerRelationEntry != null)
						{
							try
							{
								customerRelationEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								CustomerRelationEntry result14 = await syncService.SaveCustomerRelation(customerRelationEntry);
								if (result14 != null)
								{
									_eventService.SaveCustomerRelationUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result14.SyncLogEntry.EntityLogId, result14.SyncLogEntry.IsUploaded, (DateTimeOffset)result14.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex15)
							{
								AnalyticsService.TrackError(ex15, GetKeyValuePairs("Sync115 relaciones cliente"));
								throw new Exception("Error 115");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_CUSTOMER_MAP)
					{
						CustomerPoliticalMapEntry customerPoliticalMapEntry = _eventService.GetCustomerPoliticalMapEntry(logRow.CrmEntityId);
						if (customerPoliticalMapEntry != null)
						{
							try
							{
								customerPoliticalMapEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								CustomerPoliticalMapEntry result15 = await syncService.SaveCustomerPoliticalMap(customerPoliticalMapEntry);
								if (result15 != null)
								{
									_eventService.SaveCustomerPoliticalMapUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result15.SyncLogEntry.EntityLogId, result15.SyncLogEntry.IsUploaded, (DateTimeOffset)result15.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex16)
							{
								AnalyticsService.TrackError(ex16, GetKeyValuePairs("Sync116 red y vínculos"));
								throw new Exception("Error 116");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_CUSTOMER_IN_OUT)
					{
						CustomerInOutEntry customerInOutEntry = _eventService.GetCustomerInOutEntry(logRow.CrmEntityId);
						if (customerInOutEntry != null)
						{
							try
							{
								customerInOutEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								CustomerInOutEntry result16 = await syncService.SaveCustomerInOut(customerInOutEntry);
								if (result16 != null)
								{
									_eventService.SaveCustomerInOutUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result16.SyncLogEntry.EntityLogId, result16.SyncLogEntry.IsUploaded, (DateTimeOffset)result16.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex17)
							{
								AnalyticsService.TrackError(ex17, GetKeyValuePairs("Sync117 customer in out"));
								throw new Exception("Error 117");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_CUSTOMER_SURVEY)
					{
						// Surveys are keyed by the entity id together with RowChanges, both when
						// reading and when marking uploaded.
						SurveyEntry surveyEntry = _eventService.GetSurveyEntry(logRow.CrmEntityId, logRow.RowChanges);
						if (surveyEntry != null)
						{
							try
							{
								surveyEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								SurveyEntry result17 = await syncService.SaveSurveyInfo(surveyEntry);
								if (result17 != null)
								{
									_eventService.SaveSurveyUploaded(logRow.CrmEntityId, logRow.RowChanges);
									_eventService.SaveLogUploaded(result17.SyncLogEntry.EntityLogId, result17.SyncLogEntry.IsUploaded, (DateTimeOffset)result17.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex18)
							{
								AnalyticsService.TrackError(ex18, GetKeyValuePairs("Sync118 survey"));
								throw new Exception("Error 118");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_TODO_MODULE_ANSWER)
					{
						ToDoModuleEntry toDoModuleEntry = _eventService.GetToDoModuleEntry(logRow.CrmEntityId);
						if (toDoModuleEntry != null)
						{
							try
							{
								toDoModuleEntry.SyncLogEntry = logRow.ToKEntitySyncLog();
								ToDoModuleEntry result18 = await syncService.SaveToDoModuleInfo(toDoModuleEntry);
								if (result18 != null)
								{
									_eventService.SaveToDoModuleUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result18.SyncLogEntry.EntityLogId, result18.SyncLogEntry.IsUploaded, (DateTimeOffset)result18.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex19)
							{
								AnalyticsService.TrackError(ex19, GetKeyValuePairs("Sync119 ToDoModule"));
								throw new Exception("Error 119");
							}
						}
					}
					else if (logRow.Type == Constants.SYNC_REGISTRO_VISITA_VIRTUAL)
					{
						var visVirtual = _eventService.GetEventVirtualToPost(logRow.CrmEntityId);
						if (visVirtual != null)
						{
							try
							{
								visVirtual.SyncLogEntry = logRow.ToKEntitySyncLog();

								VirtualCallEntry result = await syncService.SaveVirtualCallEvent(visVirtual);

								if (result != null)
								{
									_eventService.SaveEventVirtualUploaded(logRow.CrmEntityId);
									_eventService.SaveLogUploaded(result.SyncLogEntry.EntityLogId, result.SyncLogEntry.IsUploaded, (DateTimeOffset)result.SyncLogEntry.UploadedDate);
								}
							}
							catch (Exception ex19)
							{
								AnalyticsService.TrackError(ex19, GetKeyValuePairs("Sync120 visita virtual"));
								throw new Exception("Error 120");
							}
						}
					}

					// Advanced after every row, including rows skipped because nothing was found
					// locally.
					progress += step;
					otherVm.progress += step;
				}
			}
			// GPS upload runs only when the session enables it; its failures are tracked but never
			// stop the sync.
			if (Global.Default.Sesion.SaveGpsInfo)
			{
				try
				{
					GpsEntry gpsEntries = _eventService.GetGpsInfoToPost();
					if (gpsEntries != null && gpsEntries.GpsInfo != null && gpsEntries.GpsInfo.Count > 0)
					{
						try
						{
							GpsEntry gpsUploaded = await syncService.SaveGps(gpsEntries, Global.Default.Sesion.Service);
							if (gpsUploaded != null)
							{
								// Uploaded points are saved as uploaded and then removed, keyed by
								// the server's response.
								_eventService.SaveGpsUploaded(gpsUploaded);
								_eventService.RemoveGps(gpsUploaded);
							}
						}
						catch (Exception ex20)
						{
							AnalyticsService.TrackError(ex20, GetKeyValuePairs("Sync1 GPS"));
						}
					}
				}
				catch (Exception exGps)
				{
					AnalyticsService.TrackError(exGps, GetKeyValuePairs("Sync1 GPS"));
				}
			}



			
            // Pull requires a connection; code 201 is tracked and thrown, ending the sync before
            // anything is pulled.
            if (!CrossConnectivity.Current.IsConnected)
            {
				var ex = new Exception("201|Error pull sync");
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Sync2 201"));
				throw ex;
			}

			try
			{
				// The server response is saved locally in full; a failure of either call becomes
				// code 202 with the cause kept as the inner exception.
				array = await _sync.PullData2(urlPull, entry);
				_eventService.SaveSyncObject(array);
			}
			catch (Exception ex20)
			{
				var ex = new Exception("202|Error pull sync", ex20);
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Sync2 202"));
				throw ex;
			}
			progress = 70;
			otherVm.progress = 70;
			// Statistics are rebuilt only when ValidateSyncStatus says enough time has passed;
			// otherwise progress jumps from 70 to 100 at the end.
			if (ValidateSyncStatus())
			{
				try
				{
					try
					{
						// Any failure here is swallowed, including those of the unguarded coverage
						// loads inside SetSampleData.
						await SetSampleData(false);
					}
					catch
					{
						//Do nothing
					}
					progress = 80;
					otherVm.progress = 80;

					// Each of these three returns quietly when offline and tracks rather than
					// throws its own errors.
					await GetEventCoverage();

					await GetSaveCoberturaClientes();

					await GetSaveCoberturaByCategoria();

					await Task.Delay(1000);

					// Records when statistics were last built; ValidateSyncStatus reads that value
					// through GetUserValidationInfo.
					_eventService.SaveCurrentTimeStamp(Constants.ST_ON_SYNC_STATISTICS);

					progress = 90;
					otherVm.progress = 90;

				}
				catch (Exception ex21)
				{
					var ex = new Exception("301|Error en info precalculada", ex21);
					AnalyticsService.TrackError(ex, GetKeyValuePairs("Sync3 301"));
					throw ex;
				}
			}
			// Stays null on idioms other than phone and tablet.
			string sDevice = null;
			if (Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Phone)
			{
				sDevice = "Phone";
			}
			else if (Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Tablet)
			{
				sDevice = "Tablet";
			}

			string sSO = Device.RuntimePlatform;

			// Without a known location the history row gets 0 latitude and 0 longitude.
			var coordenada = await App.GetLastKnowLocation();

            double dlatitude = 0;
            double dlongitude = 0;

            if (coordenada != null)
            {
                dlatitude = coordenada.Latitude;
                dlongitude = coordenada.Longitude;

            }



            int?secondsForSync = null;

			try
			{
				// Takes the seconds component of the elapsed time, so a 75-second sync records 15.
				secondsForSync = (DateTime.Now - dtSart).Seconds;
			}
			catch (Exception ex8)
			{

			}
			// The history row is saved locally before the push, so it remains even if the push
			// below fails with 401.
			_eventService.SaveSyncHistory(TerritoryId, dlatitude, dlongitude, "MANUAL", sDevice, sSO, secondsForSync);
			// Reads back the row just saved to send it to the server.
			lastEvent = _syncHistoryService.GetLastEvent(true);

			// The push carries only this history row; Since is cleared and IsComplete is false.
			array = new SyncArray
			{
				Territory = TerritoryId,
				SynchDataInfo = new List<KSynchronizationHistory> { lastEvent }.ToArray(),
				Since = null,
				SinceDateTime = null,
				IsComplete = false
			};

			try
			{
				await _sync.SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, array);


			}
			catch (Exception ex22)
			{
				var ex = new Exception("401|Error en push history", ex22);
				AnalyticsService.TrackError(ex, GetKeyValuePairs("Sync4 401"));
				throw ex;
			}
			progress = 100;
			otherVm.progress = 100;
		}

		/// <summary>
		/// Loads coverage data only when connected; an error is wrapped with a fixed message and
		/// tracked, never thrown.
		/// </summary>
		public async Task GetEventCoverage()
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				try
				{
					DBService eventService = new DBService();
					SyncService syncService = new SyncService();
					await syncService.SetCoverageData();

				}
				catch (Exception ex)
				{
					AnalyticsService.TrackError(new Exception("No se pudo obtener estadistica 1 cobertura", ex), GetKeyValuePairs("Obtener Estadistica 1"));
				}
			}
		}

		/// <summary>
		/// Same pattern as GetEventCoverage for customer coverage, reported under the same message
		/// and module name.
		/// </summary>
		public async Task GetSaveCoberturaClientes()
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				try
				{
					DBService eventService = new DBService();
					SyncService syncService = new SyncService();
					await syncService.SetCoberturaClientesData();
				}
				catch (Exception ex)
				{
					AnalyticsService.TrackError(new Exception("No se pudo obtener estadistica 1 cobertura", ex), GetKeyValuePairs("Obtener Estadistica 1"));
				}
			}
		}

		/// <summary>
		/// Same pattern again for coverage by category, also reported under the same message and
		/// module name.
		/// </summary>
		public async Task GetSaveCoberturaByCategoria()
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				try
				{
					DBService eventService = new DBService();
					SyncService syncService = new SyncService();
					await syncService.SetcoberturaByCategoriaData();


				}
				catch (Exception ex)
				{
					AnalyticsService.TrackError(new Exception("No se pudo obtener estadistica 1 cobertura", ex), GetKeyValuePairs("Obtener Estadistica 1"));
				}
			}
		}


		/// <summary>
		/// Runs the local notification checks in two separate try blocks, so the validation check
		/// still runs when the activity or to-do check throws.
		/// </summary>
		protected void SearchForLocalConditionsToNotify()
		{
			var systemMessageService = new SystemMessageService();
			try
			{
				systemMessageService.CheckExtraActityStatus(0, 30);
				systemMessageService.CheckActiveToDoList(0, 180);
			}
			catch (Exception ex)
			{
				AnalyticsService.TrackError(new Exception("Error en revisar actividades pendientes por aprobar,", ex), GetKeyValuePairs("Notificaciones"));
			}
			try
			{
				systemMessageService.CheckValidationABStatus(0, 60);
			}
			catch (Exception ex)
			{
				AnalyticsService.TrackError(new Exception("Error en revisar validaciones pendientes por aprobar,", ex), GetKeyValuePairs("Notificaciones"));
			}
		}

		/// <summary>
		/// Decides whether statistics are due: true when there is no validation info, no last
		/// statistics date, a different day of the month from now, or more than hours whole hours
		/// since the last run; e.g. last at 08:00 and now 21:10 on the same day gives 13 &gt; 12,
		/// so true.
		/// </summary>
		private bool ValidateSyncStatus(int hours = 12)
		{
			DBService dbService = new DBService();
			var userValidationInfo = dbService.GetUserValidationInfo();
			bool shouldMakeStatistics = false;
			if (userValidationInfo != null)
			{
				if (userValidationInfo.LastSyncStatisticsDate.HasValue)
				{
					DateTime dt1 = userValidationInfo.LastSyncStatisticsDate.Value.ToSafeDateTime2();
					DateTime dt2 = DateTime.Now;
					// Convert.ToInt32 rounds the total hours, so 12.6 hours becomes 13 and already
					// passes the default limit of 12.
					int minutesFromLastStatistics = Convert.ToInt32((dt2 - dt1).TotalHours);
					// Compares only the day of the month, so any run on an earlier calendar day
					// triggers statistics.
					if (dt1.Day != dt2.Day)
					{
						shouldMakeStatistics = true;
					}
					else if (minutesFromLastStatistics > hours)
					{
						shouldMakeStatistics = true;
					}
				}
				else
				{
					shouldMakeStatistics = true;
				}
			}
			else
			{
				shouldMakeStatistics = true;
			}
			return shouldMakeStatistics;
		}
	}
}
