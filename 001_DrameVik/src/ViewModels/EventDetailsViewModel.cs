/*
 * Shows one event's details and lets the user add or edit clarification notes on it. Init takes
 * the event, loads the CRM rules into CrmConfig and sets the event-kind flags. It then calls
 * LoadData, which re-reads the event from the repository, copies its fields onto SelectedItem,
 * refills every collection and applies label text from the rules. Notes are edited in memory
 * through AddNote, SelectedNoteModel, SaveNote and CancelNote, and SaveCommand writes them all at
 * once before navigating back. CrmConfig and SelectedItem must be set by Init before LoadData or
 * SetNote run, and IsBusy keeps a save or note save from running twice at once.
 */
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Newtonsoft.Json;
using Syncfusion.SfDataGrid.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
	public class EventDetailsViewModel : BaseViewModel<EventModel>
	{
		#region Event handler

		/// <summary>
		/// Backing field for SelectedItem; LoadData changes fields on this same object instead of
		/// replacing it.
		/// </summary>
		private EventModel _entry;
		/// <summary>
		/// Set by LoadData so that exactly one of WithInve and WithoutInve is true.
		/// </summary>
		private bool _WithInve;
		private bool _WithoutInve;
		/// <summary>
		/// The Pref label texts start empty and are filled only by matching FREVNT rules in
		/// LoadData.
		/// </summary>
		private string _PrefFP;
		private string _PrefFR;
		private string _PrefFrec;
		private string _PrefESP;
		private string _PrefAUD;
		/// <summary>
		/// The title texts get defaults in the constructor, and SetNote may replace them from
		/// rules.
		/// </summary>
		private string _TTitle;
		private string _STTitle;
		private string _NTitle;
		private bool _TVisible = true;		/*Note Rule TYPE    */
		private bool _STVisible = true;     /*Note Rule SubTYPE */
		private readonly IEventRepository _eventRepository;
		private readonly IDefaultRepository _defaultRepository;
		/// <summary>
		/// Created once in the constructor and returned by TapEventInventory.
		/// </summary>
		private ICommand _tapEventInventory;

		/// <summary>
		/// The setter raises a change every time, even when the same object is assigned again.
		/// </summary>
		public EventModel SelectedItem
		{
			get { return _entry; }	
			set
			{
				_entry = value;
				OnPropertyChanged("SelectedItem");
			}
		}

		public bool WithInve
		{
			get 
			{ 
				return _WithInve;
			}
			set
			{
				_WithInve = value;
				OnPropertyChanged("WithInve");
			}
		}

		public bool WithoutInve
		{
			get 
			{ 
				return _WithoutInve; 
			}
			set
			{
				_WithoutInve = value;
				OnPropertyChanged("WithoutInve");
			}
		}

		public string PrefFP
		{
			get
			{
				return _PrefFP;
			}
			set
			{
				_PrefFP = value;
				OnPropertyChanged("PrefFP");
			}
		}

		public string PrefFR
		{
			get
			{
				return _PrefFR;
			}
			set
			{
				_PrefFR = value;
				OnPropertyChanged("PrefFR");
			}
		}

		public string PrefFrec
		{
			get
			{
				return _PrefFrec;
			}
			set
			{
				_PrefFrec = value;
				OnPropertyChanged("PrefFrec");
			}
		}

		public string PrefESP
		{
			get
			{
				return _PrefESP;
			}
			set
			{
				_PrefESP = value;
				OnPropertyChanged("PrefESP");
			}
		}

		public string PrefAUD
		{
			get
			{
				return _PrefAUD;
			}
			set
			{
				_PrefAUD = value;
				OnPropertyChanged("PrefAUD");
			}
		}

		public string TTitle
		{
			get
			{
				return _TTitle;
			}
			set
			{
				_TTitle = value;
				OnPropertyChanged("TTitle");
			}
		}

		public string STTitle
		{
			get
			{
				return _STTitle;
			}
			set
			{
				_STTitle = value;
				OnPropertyChanged("STTitle");
			}
		}

		public string NTitle
		{
			get
			{
				return _NTitle;
			}
			set
			{
				_NTitle = value;
				OnPropertyChanged("NTitle");
			}
		}

		public bool TVisible
		{
			get
			{
				return _TVisible;
			}
			set
			{
				_TVisible = value;
				OnPropertyChanged("TVisible");
			}
		}

		public bool STVisible
		{
			get
			{
				return _STVisible;
			}
			set
			{
				_STVisible = value;
				OnPropertyChanged("STVisible");
			}
		}
		#endregion

		/// <summary>
		/// Contains all products belonging to the SelectedItem.
		/// Review this collection if you are gonna make changes.
		/// </summary>
		public ObservableCollection<EventProductModel> EventProductCollection { get; private set; }
		public ObservableCollection<EventSampleModel> EventSampleCollection { get; private set; }
		public ObservableCollection<EventMaterialModel> EventMaterialCollection { get; private set; }
		public ObservableCollection<EventImage> EventImageCollection { get; private set; }
		public ObservableCollection<EventInventoryModel> EventInventoryCollection { get; private set; }
		public ObservableCollection<EventNoteModel> EventNoteCollection { get; private set; }
		public ObservableCollection<EventNoteClarificationModel> EventNoteClarificationCollection { get; private set; }

		public ObservableCollection<CustomerRelationshipMultiple> CustomerRelations { get; set; }

		public ObservableCollection<EventAccompaniedMultipleModel> AccompaniedByMultipleCollection { get; set; }

		#region notas

		private bool _plannedEvent;
		private bool _vapEvent;
		private bool _expressEvent;
		private bool _withSignature;
		private bool _WithSignatureRegistered;
		private bool _WithOutSignatureRegistered;
		private bool _WithOutSampleRegistered;
		private bool _generalEvent;

		/// <summary>
		/// Raises a change only when the value actually differs.
		/// </summary>
		public bool GeneralEvent
		{
			get { return _generalEvent;  }
			set
			{
				if (_generalEvent != value)
				{
					_generalEvent = value;
					OnPropertyChanged("GeneralEvent");
				}
			}
		}

		#endregion
		/// <summary>
		/// Null until Init has finished loading, then true.
		/// </summary>
		private bool? _IsLoaded;
		public bool? IsLoaded
		{
			get { return _IsLoaded; }
			set
			{
				if (_IsLoaded != value)
				{
					_IsLoaded = value;
					OnPropertyChanged("IsLoaded");
				}
			}
		}

		/// <summary>
		/// Written by ValidateNote and read-and-cleared by ValidateNoteG.
		/// </summary>
		public bool validatenote;

		/// <summary>
		/// Returns the stored flag and resets it to false, so a second call with no ValidateNote in
		/// between returns false.
		/// </summary>
		public bool ValidateNoteG()
		{
			var valor = validatenote;
			validatenote = false;
			return valor;
		}

		/// <summary>
		/// Stays empty unless an EVREG rule with CrmField LblBoton matches in Init.
		/// </summary>
		private string _PrevLblBoton;
		public string PrevLblBoton
		{
			get
			{
				return this._PrevLblBoton;
			}
			set
			{
				this._PrevLblBoton = value;
				this.OnPropertyChanged(nameof(PrevLblBoton));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EventDetailsViewModel"/> class.
		/// </summary>
		/// <param name="navService">Nav service.</param>
		/// <param name="defaultRepository">Default repository.</param>
		public EventDetailsViewModel(INavService navService, IDefaultRepository defaultRepository, IAnalyticsService analyticsService, IEventRepository eventRepository) : base(navService, analyticsService)
		{
			// Every collection is created here, before Init, so bindings never see a null
			// collection, including the note catalogs declared further down.
			_eventRepository = eventRepository;
			_defaultRepository = defaultRepository;
			_tapEventInventory = new Command(TapEventInventoryHandler);
			EventProductCollection = new ObservableCollection<EventProductModel>();
			EventSampleCollection = new ObservableCollection<EventSampleModel>();
			EventMaterialCollection = new ObservableCollection<EventMaterialModel>();
			EventNoteCollection = new ObservableCollection<EventNoteModel>();
			EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
			EventImageCollection = new ObservableCollection<EventImage>();
			WithInve = false;
			WithoutInve = false;
			EventNoteClarificationCollection = new ObservableCollection<EventNoteClarificationModel>();
			NoteTypeCollection = new ObservableCollection<UserCatalogInfo>();
			NoteSubTypeCollection = new ObservableCollection<UserCatalogInfo>();
			CustomerRelations = new ObservableCollection<CustomerRelationshipMultiple>();
			AccompaniedByMultipleCollection = new ObservableCollection<EventAccompaniedMultipleModel>();
			PrefFP = "";
			PrefFR = "";
			PrefAUD = "";
			PrefESP = "";
			PrefFrec = "";
			TTitle = "Tipo";
			STTitle = "Subtipo";
			NTitle = "Escriba su nota aquí";
			TVisible = true;
			STVisible = true;
			PrevLblBoton = "";
		}


		//aqui jalamos todos las variables que me piden
		public override async Task Init(EventModel entry)
		{
			// CrmConfig must be set before LoadData, because LoadData's preferences loop reads it
			// outside its try block.
			SelectedItem = entry;
			CrmConfig = _defaultRepository.GetCrmRules();
			// At most one of these three is true, depending on the register type. The branches
			// below can then clear them all.
			PlannedEvent = SelectedItem.EventRegisterType == EventRegisterType.Planned;
			VapEvent = SelectedItem.EventRegisterType == EventRegisterType.VAP;
			ExpressEvent = SelectedItem.EventRegisterType == EventRegisterType.Express;
			GeneralEvent = SelectedItem.NVisEvent == false;
			// The view-model's VirtualCallEvent comes from EventType "VIRT"; the else branch below
			// tests the model's own VirtualCallEvent flag instead.
			VirtualCallEvent = entry.EventType == "VIRT";

			// Example: when NVisEvent is true, GeneralEvent is already false and the three kind
			// flags are cleared. When the model flags a virtual call instead, GeneralEvent is
			// cleared as well.
			if (SelectedItem.NVisEvent)
			{ 
				PlannedEvent = false;
				VapEvent = false;
				ExpressEvent = false;
			}
			else if (SelectedItem.VirtualCallEvent)
			{ 
				PlannedEvent = false;
				VapEvent = false;
				ExpressEvent = false;
				GeneralEvent = false;
			}

			this.LoadData();

			IsLoaded = true;

			// The rules are read again after loading, and the query below uses this second list.
			CrmConfig = _defaultRepository.GetCrmRules();

			// Keeps rules for section EVREG of type LBL or FILD that are visible, belong to this
			// sales force or to none, and match the customer type or ALL. They are sorted by Sort,
			// so the last matching LblBoton rule sets the label.
			foreach (var item in CrmConfig.Where(x => (x.CrmSection == "EVREG") && (x.CrmType == "LBL" || x.CrmType == "FILD") && (x.Visible) && ((Global.Default.Sesion.SalesForceId == x.SalesForceId) || (x.SalesForceId == null)) && (x.CustomerType == SelectedItem.CustomerType || x.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
			{
				if (item.CrmField == "LblBoton")
				{
					this.PrevLblBoton = item.Label;
				}
			}
		}

		/// <summary>
		/// Uses CrmConfig and SelectedItem, so it needs Init first. Unlike the other queries it
		/// requires an exact SalesForceId match and ignores Visible, copying each rule's Visible
		/// flag onto the field's visibility. It has no ordering, so a later rule in list order
		/// overwrites an earlier one.
		/// </summary>
		public void SetNote()
		{
			foreach (var item in CrmConfig.Where(x => (x.CrmSection == "EVNOTAC") && (x.CrmType == "FILD") && ((Global.Default.Sesion.SalesForceId == x.SalesForceId)) && (x.CustomerType == SelectedItem.CustomerType || x.CustomerType == "ALL")).ToList())
			{
				switch (item.CrmField)
				{
					case "TYPE": TTitle = item.Label; TVisible = item.Visible; break;
					case "STPE": STTitle = item.Label; STVisible = item.Visible; break;
					case "NOTE": NTitle = item.Label; break;
					default: break;
				}
			}
			// A subtype cannot be shown without its type. With TVisible false and STVisible true,
			// both become true, while a hidden subtype with a visible type stays as it is.
			if (!TVisible && STVisible)
			{ 
				TVisible = true;
				STVisible = true;
			}
		}

		/// <summary>
		/// Unlike the signature flags, this setter raises a change even when the value is
		/// unchanged.
		/// </summary>
		public bool PlannedEvent
		{
			get
			{
				return _plannedEvent;
			}
			set
			{
				_plannedEvent = value;
				OnPropertyChanged(nameof(PlannedEvent));
			}
		}

		public bool VapEvent
		{
			get
			{
				return _vapEvent;
			}
			set
			{
				_vapEvent = value;
				OnPropertyChanged(nameof(VapEvent));
			}
		}

		public bool ExpressEvent
		{
			get
			{
				return _expressEvent;
			}
			set
			{
				_expressEvent = value;
				OnPropertyChanged(nameof(ExpressEvent));
			}
		}

		public bool WithSignature
		{
			get
			{
				return _withSignature;
			}
			set
			{
				_withSignature = value;
				OnPropertyChanged(nameof(WithSignature));
			}
		}

		/// <summary>
		/// The registered-state flags raise changes only on a real change.
		/// </summary>
		public bool WithSignatureRegistered
		{
			get
			{
				return _WithSignatureRegistered;
			}
			set
			{
				if (_WithSignatureRegistered != value)
				{
					_WithSignatureRegistered = value;
					OnPropertyChanged(nameof(WithSignatureRegistered));
				}
			}
		}

		public bool WithOutSignatureRegistered
		{
			get
			{
				return _WithOutSignatureRegistered;
			}
			set
			{
				if (_WithOutSignatureRegistered != value)
				{
					_WithOutSignatureRegistered = value;
					OnPropertyChanged(nameof(WithOutSignatureRegistered));
				}
			}
		}

		public bool WithOutSampleRegistered
		{
			get
			{
				return _WithOutSampleRegistered;
			}
			set
			{
				if (_WithOutSampleRegistered != value)
				{
					_WithOutSampleRegistered = value;
					OnPropertyChanged(nameof(WithOutSampleRegistered));
				}
			}
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		private void LoadData()
		{

			// IsBusy is cleared only at the very end, after the preferences loop, whether or not
			// loading failed.
			IsBusy = true;
			try
			{
				// Fresh data is fetched by ID, and only selected fields are copied onto
				// SelectedItem.
				var eventItem = _eventRepository.GetEventModelById(SelectedItem.ID);

				//getting comentarios objetivos desde event instance
				SelectedItem.Comments = eventItem.Comments;
				SelectedItem.Objective = eventItem.Objective;
				SelectedItem.AccompaniedBy = eventItem.AccompaniedBy;
				SelectedItem.AccompaniedByManager = eventItem.AccompaniedByManager;


				//getting minutes and minutes desc from eventItem instance
				SelectedItem.MinutesDuration = eventItem.MinutesDuration;
				//getting MinutesDuration description from catalog
				var status = _eventRepository.GetEventDurationCatalog(SelectedItem.CustomerType);
				// Catalog codes are strings, so the duration is compared through ToString; for
				// example, 30 matches Code "30". Take(1) stops duplicate codes from making
				// SingleOrDefault throw. With no match, the previous description stays.
				if (status != null)
				{
					var item = (status.Where(s => s.Code == eventItem.MinutesDuration.ToString()).Take(1)).SingleOrDefault();

					if (item != null)
					{
						SelectedItem.MinutesDurationDescription = item.Description;
					}
				}

				SelectedItem.RegisterDate = eventItem.RegisterDate;
				SelectedItem.NotRegisterReason = eventItem.NotRegisterCommentDescription;
				SelectedItem.NotRegisterComment = eventItem.NotRegisterComment;
				SelectedItem.NotRegisterCommentDescription = eventItem.NotRegisterComment;

				SelectedItem.Signature = eventItem.Signature;

				SelectedItem.Comment2 = eventItem.Comment2;
				SelectedItem.Objective2 = eventItem.Objective2;

				SelectedItem.ERegisterTypeDescription = eventItem.ERegisterTypeDescription;

				SelectedItem.ContactInDescription = eventItem.ContactInDescription;

				//cargar products
				var eventProductsInstances = _eventRepository.GetEventProducts(SelectedItem.ID);
				// Each collection is cleared before it is refilled, so loading again does not
				// duplicate rows.
				EventProductCollection.Clear();
				foreach (var instance in eventProductsInstances)
				{
					EventProductCollection.Add(instance);
				}

				var eventSamplesInstances = _eventRepository.GetEventSamples(SelectedItem.ID);
				EventSampleCollection.Clear();
				foreach (var instance in eventSamplesInstances)
				{
					EventSampleCollection.Add(instance);
				}

				var eventMaterialsInstances = _eventRepository.GetEventMaterials(SelectedItem.ID);
				EventMaterialCollection.Clear();
				foreach (var instance in eventMaterialsInstances)
				{
					EventMaterialCollection.Add(instance);
				}

				var eventNotesInstances = _eventRepository.GetEventNotes(SelectedItem.ID, SelectedItem.CustomerType);
				EventNoteCollection.Clear();
				foreach (var instance in eventNotesInstances)
				{
					EventNoteCollection.Add(instance);
				}

				var eventImagesInstances = _eventRepository.GetEventImages(SelectedItem.ID, SelectedItem.CustomerType);
				EventImageCollection.Clear();
				foreach (var instance in eventImagesInstances)
				{
					EventImageCollection.Add(instance);
				}

				// True whenever the event already has at least one image.
				ImageItWasEdited = (EventImageCollection.Count > 0) ? true : false;

				// withInve counts the items with positive Inventory. For inventories 0, 2 and 5 it
				// reaches 2, giving WithInve true and WithoutInve false; an empty list gives
				// WithoutInve true.
				var eventInventory = _eventRepository.GetEventInventory(SelectedItem.ID, SelectedItem.CustomerID);
				var withInve = 0;
				EventInventoryCollection.Clear();
				foreach (var instance in eventInventory)
				{
					EventInventoryCollection.Add(instance);

					withInve = (instance.Inventory > 0) ? (withInve+1) : (withInve);
				}
				WithInve = (withInve > 0);
				WithoutInve = (withInve < 1);
				// The signature flags derive from whether the reloaded Signature is null.
				WithSignature = SelectedItem.Signature != null;
				WithOutSignatureRegistered = !WithSignature;

				// Only an explicit true in WithoutSamples sets the flag.
				WithOutSampleRegistered = SelectedItem.WithoutSamples == true ? true:false;
				WithSignatureRegistered = WithSignature;

				var eventNotes = _eventRepository.GetAclarationNotes(SelectedItem.ID, SelectedItem.CustomerType);
				EventNoteClarificationCollection.Clear();
				foreach (var instance in eventNotes)
				{
					EventNoteClarificationCollection.Add(instance);
				}

				// Only the type catalog is loaded here. The subtype list is filled when a type is
				// selected, through NoteSelectedTypeItem.
				var noteACLTypeColletion = _eventRepository.GetNoteAclTypeColletion(SelectedItem.CustomerType);
				NoteTypeCollection.Clear();
				foreach (var instance in noteACLTypeColletion)
				{
					NoteTypeCollection.Add(instance);
				}

				// Each relation and accompaniment list is also cleared and refilled for this
				// event.
				var multipleRelations = _eventRepository.GetEventMultiple(SelectedItem.ID);
				CustomerRelations.Clear();
				foreach (var instance in multipleRelations)
				{
					CustomerRelations.Add(instance);
				}

				var AccompaniedMultiple = _eventRepository.GetEventAccompaniedMultiples(SelectedItem.ID, SelectedItem.CustomerID);
				AccompaniedByMultipleCollection.Clear();
				foreach (var instance in AccompaniedMultiple)
				{
					AccompaniedByMultipleCollection.Add(instance);
				}

			}
			catch (Exception ex)
			{
				// Any load failure shows each ID0202 message with the exception text appended.
				// Collections filled before the failure keep their rows, and execution continues
				// into the preferences loop.
				Dialogs.HideLoading();
				var messages = _defaultRepository.GetSystemMessage("ID0202", "", 0);
				foreach (var message in messages)
				{
					Dialogs.Alert(message.Description + ex.Message);
				}

			}

			#region preferencias

			// Uses the same filter as Init, with section FREVNT and type LBL only. Each CrmField
			// sets one Pref label, with the last rule in Sort order winning, and fields with no
			// rule stay empty.
			foreach (var item in CrmConfig.Where(x => (x.CrmSection == "FREVNT") && (x.CrmType == "LBL") && (x.Visible) && ((Global.Default.Sesion.SalesForceId == x.SalesForceId) || (x.SalesForceId == null)) && (x.CustomerType == SelectedItem.CustomerType || x.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
			{
				if (item.CrmField == "PregFR")
				{
					PrefFR = item.Label;
				}
				if (item.CrmField == "PreAUD")
				{
					PrefAUD = item.Label;
				}
				if (item.CrmField == "PreESP")
				{
					PrefESP = item.Label;
				}
				if (item.CrmField == "PregFP")
				{
					PrefFP = item.Label;
				}
				if (item.CrmField == "PregF")
				{
					PrefFrec = item.Label;
				}
			}

			#endregion
			IsBusy = false;
		}

		#region TAP VIEW INVENTORY / GRID

		/// <summary>
		/// Crea instancia de ICommand
		/// </summary>
		public ICommand TapEventInventory
		{
			get { return _tapEventInventory; }
		}

		/// <summary>
		/// Se dispara cuando se toca el listview. Abre el inventario del evento.
		/// </summary>
		/// <param name="obj">Object.</param>
		private async void TapEventInventoryHandler(object obj)
		{
			// With no inventory rows, each ID0203 message is shown and no navigation happens.
			if (EventInventoryCollection.Count == 0)
			{
				var messages = _defaultRepository.GetSystemMessage("ID0203", "", 0);
				foreach (var message in messages)
				{
					await Dialogs.AlertAsync(message.Description, "Información");
				}
				return;
			}
			// The global grid flag is turned off before the collection instance itself is passed
			// to the inventory page along with ITitle.
			Global.Default.EnableGridInventory = false;
			await NavService.NavigateTo<EventInventoryViewModel, ObservableCollection<EventInventoryModel>, string>(EventInventoryCollection, ITitle);

		}
		private string _title;
		public string ITitle
		{
			get
			{
				return this._title;
			}
			set
			{
				this._title = value;
				this.OnPropertyChanged(nameof(ITitle));
			}
		}
		#endregion TAP VIEW INVENTORY

		#region Images

		/// <summary>
		/// The selected image to view.
		/// </summary>
		private EventImage _selectedItem { get; set; }

		/// <summary>
		/// Assigning a non-null image opens it and then clears the backing field without raising a
		/// change, so the same image can be tapped again. The navigation is not awaited, so the
		/// setter returns at once.
		/// </summary>
		public EventImage SelectedImageToView
		{
			get
			{
				return _selectedItem;
			}

			set
			{
				_selectedItem = value;

				if (_selectedItem == null)
				{
					return;
				}

				NavService.NavigateTo<EventDisplayImageViewModel, EventImage>(_selectedItem);
				_selectedItem = null;
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// The full rule list from the repository; each query above filters it by section, type,
		/// sales force and customer type.
		/// </summary>
		public List<CrmConfigModel> CrmConfig { get; set; }

		#endregion

		#region Command

		private bool _virtualCallEvent;

		Command _saveCommand;
		/// <summary>
		/// Created on first access and cached.
		/// </summary>
		public Command SaveCommand
		{
			get
			{
				return _saveCommand ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand()));
			}


		}

		private async Task ExecuteSaveCommand()
		{

			// Nothing is saved unless SaveNote ran at least once, and the IsBusy check blocks a
			// second save already in progress.
			if (!NoteItWasModified)
			{
				return;
			}
			if (IsBusy)
			{
				return;
			}
			IsBusy = true;

			//SEARCH for deleted items
			var noteCollection = this._eventRepository.GetAclarationNotes(SelectedItem.ID, SelectedItem.CustomerType);
			foreach (var item in noteCollection)
			{
				var exists = EventNoteClarificationCollection.Where(ph => ph.ID == item.ID).SingleOrDefault();
				if (exists == null)
				{
					item.Deleted = true;
					EventNoteClarificationCollection.Add(item);
				}
			}

			try
			{
				this._eventRepository.SaveNoteClarification(SelectedItem.ID, EventNoteClarificationCollection.ToList());
			}
			catch (Exception dbError)
			{
				var messages = _defaultRepository.GetSystemMessage("ID0204", "", 0);
				foreach (var message in messages)
				{
					await Dialogs.AlertAsync(message.Description + dbError.Message);
				}
				this.AnalyticsService.TrackError(dbError, GetKeyValuePairs("guardar nota de visita"));
				IsBusy = false;
				return;
			}

			// On success each ID0205 message is awaited, then the page goes back, and IsBusy is
			// cleared only after that.
			var messagesOk = _defaultRepository.GetSystemMessage("ID0205", "", 0);
			foreach (var message in messagesOk)
			{
				await Dialogs.AlertAsync(message.Description);
			}
			await NavService.GoBack();
			IsBusy = false;
		}

		#endregion

		#region notas
		private bool _noteItWasModified;
		/// <summary>
		/// Set to true by SaveNote and checked by ExecuteSaveCommand before anything is written.
		/// </summary>
		public bool NoteItWasModified
		{
			get
			{
				return _noteItWasModified;
			}
			set
			{
				if (_noteItWasModified != value)
				{
					_noteItWasModified = value;
					OnPropertyChanged(nameof(NoteItWasModified));
				}
			}
		}

		private bool _IsEditingNote;
		/// <summary>
		/// Raises no change. When true, SaveNote updates the note whose ID is NoteClarificationId
		/// instead of adding a new one.
		/// </summary>
		public bool IsEditingNoteClarification
		{
			get
			{
				return _IsEditingNote;
			}
			set
			{
				if (_IsEditingNote != value)
				{
					_IsEditingNote = value;
				}
			}
		}

		private string _NoteId;
		public string NoteClarificationId
		{
			get
			{
				return _NoteId;
			}
			set
			{
				if (_NoteId != value)
				{
					_NoteId = value;
					OnPropertyChanged(nameof(NoteClarificationId));
				}
			}
		}

		/// <summary>
		/// StartEditNote and BeginEditNote are kept opposite: entering edit mode sets them to false
		/// and true, and saving or cancelling sets them back.
		/// </summary>
		private bool _StartEditNote = true;
		public bool StartEditNote
		{
			get
			{
				return _StartEditNote;
			}
			set
			{
				this._StartEditNote = value;
				this.OnPropertyChanged(nameof(StartEditNote));
			}
		}

		private bool _BeginEditNote = false;
		public bool BeginEditNote
		{
			get
			{
				return _BeginEditNote;
			}
			set
			{
				this._BeginEditNote = value;
				this.OnPropertyChanged(nameof(BeginEditNote));
			}
		}

		private Command _AddNote;
		public Command AddNote
		{
			get
			{
				// Opens the form for a brand-new note; its can-execute always returns true.
				return _AddNote ?? (_AddNote = new Command(() =>
				{
					this.StartEditNote = false;
					this.BeginEditNote = true;
					this.IsEditingNoteClarification = false;
				}, () => { return true; }));
			}
		}

		private Command _SaveNote;
		public Command SaveNote
		{
			get
			{
				return _SaveNote ?? (_SaveNote = new Command(() =>
				{
					// ValidateNote returns true and records that in validatenote for
					// ValidateNoteG.
					if (!ValidateNote())
					{
						return;
					}
					if (IsBusy)
					{
						return;
					}
					IsBusy = true;
					EventNoteClarificationModel modelItem = null;
					// A new note gets a fresh GUID string and IsNewAssigned. Editing requires
					// NoteClarificationId to match exactly one item in the collection, which is
					// then changed in place.
					if (!IsEditingNoteClarification)
					{
						modelItem = new EventNoteClarificationModel();
						modelItem.ID = Guid.NewGuid().ToString();
						modelItem.IsNewAssigned = true;
					}
					else
					{
						modelItem = this.EventNoteClarificationCollection.Where(w => w.ID == NoteClarificationId).SingleOrDefault();
						modelItem.IsEdited = true;
					}

					modelItem.EventId = SelectedItem.ID;
					modelItem.EventDate = DateTime.Now;

					// With no type selected, only the description is cleared, so an edited note
					// keeps its old Type code; the subtype below works the same way.
					if (NoteSelectedTypeItem != null)
					{
						modelItem.Type = NoteSelectedTypeItem.Code;
						modelItem.TypeDescription = NoteSelectedTypeItem.Description;
					}
					else
					{
						modelItem.TypeDescription = "";
					}

					if (NoteSelectedSubTypeItem != null)
					{
						modelItem.SubType = NoteSelectedSubTypeItem.Code;
						modelItem.SubTypeDescription = NoteSelectedSubTypeItem.Description;
					}
					else
					{ 
						modelItem.SubTypeDescription = "";
					}

					modelItem.Note = Extend.ToCleanString(Note);
					modelItem.IsEditable = false;
					modelItem.TDescription = modelItem.TypeSubTypeDescription;

					// Only new notes are added, because edited ones already sit in the collection.
					if (!IsEditingNoteClarification)
					{
						this.EventNoteClarificationCollection.Add(modelItem);
					}
					if (IsEditingNoteClarification)
					{
						IsEditingNoteClarification = false;
					}

					// Marks the list for SaveCommand and resets the form; Note becomes null here,
					// while CancelNote sets it to an empty string.
					NoteItWasModified = true;
					StartEditNote = true;
					BeginEditNote = false;
					Note = null;
					NoteSelectedTypeItem = null;
					NoteSelectedSubTypeItem = null;
					IsBusy = false;
				}, () => { return true; }));
			}
		}

		private EventNoteModel _SelectedNoteModel;
		public EventNoteModel SelectedNoteModel
		{
			get
			{
				return this._SelectedNoteModel;
			}
			set
			{
				// Selecting the same note again does nothing, because of the equality check; a
				// null selection is stored and raised without entering edit mode.
				if (this._SelectedNoteModel != value)
				{
					this._SelectedNoteModel = value;
					this.OnPropertyChanged(nameof(SelectedNoteModel));

					if (value == null)
					{
						return;
					}
					this.StartEditNote = false;
					this.BeginEditNote = true;
					this.IsEditingNoteClarification = true;
					this.NoteClarificationId = _SelectedNoteModel.ID;
					// The type is set first because its setter reloads NoteSubTypeCollection for
					// that type code, and only then can the subtype be found. SingleOrDefault on
					// subtypes throws on duplicate codes, while the type lookup uses Take(1).
					this.NoteSelectedTypeItem = NoteTypeCollection.Where(s => s.Code == _SelectedNoteModel.Type).Take(1).SingleOrDefault();
					this.NoteSelectedSubTypeItem = NoteSubTypeCollection.Where(s => s.Code == _SelectedNoteModel.SubType).SingleOrDefault();
					this.Note = _SelectedNoteModel.Note;
				}
			}
		}

		private Command _CancelNote;
		public Command CancelNote
		{
			get
			{
				// Leaves edit mode and clears the form fields and NoteClarificationId.
				return _CancelNote ?? (_CancelNote = new Command(() =>
				{

					this.StartEditNote = true;
					this.BeginEditNote = false;
					this.NoteSelectedTypeItem = null;
					this.NoteSelectedSubTypeItem = null;
					this.Note = "";
					this.NoteClarificationId = null;
				}, () => { return true; }));
			}
		}

		public ObservableCollection<EventProductModel> NoteProductCollection { get; private set; }
		public ObservableCollection<UserCatalogInfo> NoteTypeCollection { get; private set; }
		public ObservableCollection<UserCatalogInfo> NoteSubTypeCollection { get; private set; }

		private UserCatalogInfo _NoteSelectedTypeItem;
		/// <summary>
		/// Gets or sets the note selected type item.
		/// </summary>
		/// <value>The note selected type item.</value>
		public UserCatalogInfo NoteSelectedTypeItem
		{
			get
			{
				return _NoteSelectedTypeItem;
			}
			set
			{
				// A change to a non-null type reloads the subtype catalog for that code and
				// customer type. Setting null leaves the previous subtype list and does not clear
				// NoteSelectedSubTypeItem.
				if (_NoteSelectedTypeItem != value)
				{
					_NoteSelectedTypeItem = value;
					OnPropertyChanged(nameof(NoteSelectedTypeItem));

					if (value == null)
					{ 
						return;
					}

					var noteSubTypeColletion = _eventRepository.GetNoteAclSubTypeColletion(_NoteSelectedTypeItem.Code, SelectedItem.CustomerType);
					NoteSubTypeCollection.Clear();
					foreach (var instance in noteSubTypeColletion)
					{
						NoteSubTypeCollection.Add(instance);
					}
				}
			}
		}

		private UserCatalogInfo _NoteSelectedSubTypeItem;
		/// <summary>
		/// Gets or sets the note selected subtype item.
		/// </summary>
		/// <value>The note selected subtype item.</value>
		public UserCatalogInfo NoteSelectedSubTypeItem
		{
			get
			{
				return _NoteSelectedSubTypeItem;
			}
			set
			{
				if (_NoteSelectedSubTypeItem != value)
				{
					_NoteSelectedSubTypeItem = value;
					OnPropertyChanged(nameof(NoteSelectedSubTypeItem));
				}
			}
		}


		private string _note;
		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>The note.</value>
		public string Note
		{
			get
			{
				return _note;
			}
			set
			{
				// Raises a change only when the text differs.
				if (_note != value)
				{
					_note = value;
					OnPropertyChanged(nameof(Note));
				}
			}
		}

		private int NoteEditRule { get; set; }

		/// <summary>
		/// Validate this instance.
		/// </summary>
		/// <returns><c>true</c>, if note was validated, <c>false</c> otherwise.</returns>
		private bool ValidateNote()
		{
			bool result = true;
			string validationMessage = string.Empty;
			validatenote = result;
			return result;
		}

		#endregion

		#region DetalidCommand

		private bool _ImageItWasEdited;

		/// <summary>
		/// Set by LoadData to whether the event has any images.
		/// </summary>
		public bool ImageItWasEdited
		{
			get
			{
				return this._ImageItWasEdited;
			}
			set
			{
				if (_ImageItWasEdited != value)
				{
					_ImageItWasEdited = value;
					OnPropertyChanged("ImageItWasEdited");
				}
			}
		}

		/// <summary>
		/// Set in Init from the entry's EventType being "VIRT".
		/// </summary>
		public bool VirtualCallEvent
		{
			get { return _virtualCallEvent; }
			set
			{
				if (_virtualCallEvent != value)
				{
					_virtualCallEvent = value;
					OnPropertyChanged("VirtualCallEvent");
				}
			}
		}

		Command _DetalidCommand;
		public Command DetalidCommand
		{
			get
			{
				// The popup call is not awaited, so the command completes before the popup has
				// opened.
				return _DetalidCommand ?? (_DetalidCommand = new Command(async () => {
					this.NavService.NavigatePopup<EventIdDetalViewModel, EventModel>(SelectedItem);
				}));
			}
		}


		#endregion
	}

}
