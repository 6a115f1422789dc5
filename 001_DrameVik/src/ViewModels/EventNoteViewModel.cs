/*
 * Adds a new note to, or edits one note in, a list of notes handed over by the caller. Init keeps
 * that list, treats the item flagged IsEditable as the one being edited (otherwise a new note is
 * made), loads the product list and the note types, and restores the edited note's product, type,
 * subtype and text by matching names and descriptions. Choosing a type reloads the subtypes, so
 * the subtype can only be matched after the type is set. Saving checks a rule value read during
 * Init plus a second rule about the note text, then appends a new note or updates the matching one
 * in place, flags the previous view model as edited and navigates back.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace DrameVik.ViewModels
{
    public class EventNoteViewModel : BaseViewModel<ObservableCollection<EventNoteModel>>
    {
        private EventNoteModel _entry;

        private readonly IDefaultRepository _defaultRepository;
        private bool _isNew;
        private UserCatalogInfo _SelectedTypeItem;
        private UserCatalogInfo _SelectedSubTypeItem;
        private EventProductModel _SelectedProductItem;
        private string _note;

        private readonly IEventRepository _eventRepository;
        private Command _saveCommand;

        public EventNoteModel SelectedItem { get { return _entry; } set { _entry = value; OnPropertyChanged("SelectedItem"); } }
        public bool IsNew { get { return _isNew; } set { _isNew = value; OnPropertyChanged("IsNew"); } }
        /// <summary>
        /// Holds the very collection passed to Init, so notes added or changed here show up
        /// directly in the caller's list.
        /// </summary>
        public ObservableCollection<EventNoteModel> Collection { get; set; }
        public ObservableCollection<EventProductModel> ProductCollection { get; private set; }


        public ObservableCollection<UserCatalogInfo> TypeCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> SubTypeCollection { get; private set; }

        /// <summary>
        /// Every real change of type clears the subtypes and reloads them for the new type's Code
        /// with the "ALL" filter; a null type leaves the subtype list empty.
        /// </summary>
        public UserCatalogInfo SelectedTypeItem
        {
            get { return _SelectedTypeItem; }
            set
            {
                if (_SelectedTypeItem != value)
                {
                    _SelectedTypeItem = value;
                    OnPropertyChanged("SelectedTypeItem");

                    var SubList = _SelectedTypeItem != null ? _eventRepository.GetEventNoteSubType(_SelectedTypeItem.Code, "ALL") : new List<UserCatalogInfo>();
                    SubTypeCollection.Clear();
                    foreach (var item in SubList)
                    {
                        SubTypeCollection.Add(item);
                    }

                }
            }
        }

        public UserCatalogInfo SelectedSubTypeItem
        {
            get { return _SelectedSubTypeItem; }
            set
            {
                if (_SelectedSubTypeItem != value)
                {
                    _SelectedSubTypeItem = value;
                    OnPropertyChanged("SelectedSubTypeItem");
                }
            }
        }

        public EventProductModel SelectedProductItem
        {
            get { return _SelectedProductItem; }
            set
            {
                if (_SelectedProductItem != value)
                {
                    _SelectedProductItem = value;
                    OnPropertyChanged("SelectedProductItem");
                }
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged(nameof(Note));
                }
            }
        }


        /// <summary>
        /// The three catalogue collections are created once here and cleared and refilled by Init,
        /// so the view can bind to them from the start.
        /// </summary>
        public EventNoteViewModel(
            INavService navService,
            IDefaultRepository defaultRepository,
            IEventRepository eventRepository) : base(navService)
        {
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            ProductCollection = new ObservableCollection<EventProductModel>();
            TypeCollection = new ObservableCollection<UserCatalogInfo>();
            SubTypeCollection = new ObservableCollection<UserCatalogInfo>();
            IsEditable = false;
            IsNew = false;
        }
        public override async Task Init(ObservableCollection<EventNoteModel> entryCollection)
        {
            Collection = entryCollection;
            // The loop does not stop at the first match, so if several items are flagged
            // IsEditable the last one becomes SelectedItem.
            foreach (var item in entryCollection)
            {
                if (item.IsEditable)
                {
                    SelectedItem = item;
                    IsEditable = true;
                }
            }

            // IsNew is always the inverse of IsEditable after this point, and it decides whether
            // the save appends or updates.
            IsNew = !IsEditable;

            // Products are fetched with the "PROM" argument, the session's SalesForceId and the
            // current customer type, replacing any earlier contents.
            var allProducts = _eventRepository.GetProductsList("PROM", Global.Default.Sesion.SalesForceId, Global.Default.CustomerType);
            ProductCollection.Clear();
            foreach (var item in allProducts)
            {
                ProductCollection.Add(item);
            }

            TypeCollection.Clear();
            var allTypes = _eventRepository.GetEventNoteTypeCatalog("ALL");
            foreach (var item in allTypes)
            {
                TypeCollection.Add(item);
            }

            if (IsEditable)
            {
                // SingleOrDefault gives null when no product has the stored name, and throws if
                // more than one does.
                SelectedProductItem = (from w in ProductCollection where w.ProductName == SelectedItem.ProductName select w).SingleOrDefault();
                // Setting the type here reloads SubTypeCollection through its setter, which the
                // subtype lookup on the next line depends on.
                SelectedTypeItem = (from w in TypeCollection where w.Description == SelectedItem.TypeDescription select w).SingleOrDefault();
                SelectedSubTypeItem = (from w in SubTypeCollection where w.Description == SelectedItem.SubTypeDescription select w).SingleOrDefault();
                this.Note = SelectedItem.Note;
            }

            // The returned rule's Value becomes EditRule, which selects the set of required fields
            // in Validate.
            var regla = _eventRepository.GetRuleById("d2df9799-8def-4469-a16b-bbe6ad9aadd0", Global.Default.CustomerType);
            this.EditRule = regla.Value;
        }

        /// <summary>
        /// Read in Validate: 0 skips all checks, 1 requires a type, 2 a type and subtype, 3 a type,
        /// subtype and product; any other value skips the switch but still applies the note rule.
        /// </summary>
        private int EditRule { get; set; }

        //commands
        public Command SaveCommand
        {
            get
            {
                // Created lazily on first read and cached; CanSave always allows execution.
                return _saveCommand ??
                    (_saveCommand = new Command(async () => await ExecuteSaveCommand(), CanSave));
            }
        }

        //methods

        private async Task ExecuteSaveCommand()
        {
            // Validate runs before the busy check, so repeated taps may show the alert but cannot
            // save twice.
            if (!Validate()) { return; }
            if (IsBusy)
                return;
            IsBusy = true;

            // An empty product stands in when none is chosen so the product fields can be read
            // below; the note then gets whatever ProductId and ProductName a new EventProductModel
            // holds.
            if (SelectedProductItem == null)
            {
                SelectedProductItem = new EventProductModel();
            }

            if (IsNew)
            {
                // A new note gets a fresh Guid as ID; type and subtype codes and descriptions
                // become empty strings when nothing is selected.
                var item = new EventNoteModel
                {
                    ID = Guid.NewGuid().ToString(),
                    ProductId = SelectedProductItem.ProductId,
                    ProductName = SelectedProductItem.ProductName,
                    Type = SelectedTypeItem != null ? SelectedTypeItem.Code : string.Empty,
                    SubType = SelectedSubTypeItem != null ? SelectedSubTypeItem.Code : string.Empty,
                    TypeDescription = SelectedTypeItem != null ? SelectedTypeItem.Description : string.Empty,
                    SubTypeDescription = SelectedSubTypeItem != null ? SelectedSubTypeItem.Description : string.Empty,
                    Note = Note.ToCleanString(),
                    IsEditable = false
                };
                // TDescription is copied from the model's combined TypeSubTypeDescription once the
                // type and subtype descriptions are set.
                item.TDescription = item.TypeSubTypeDescription;
                Collection.Add(item);
            }
            else
            {
                // Notes are matched by ID, and the edited one is reset to IsEditable false so a
                // later Init does not pick it up again.
                foreach (var item in Collection)
                {
                    if (item.ID == SelectedItem.ID)
                    {
                        item.ProductId = SelectedProductItem.ProductId;
                        item.ProductName = SelectedProductItem.ProductName;
                        item.Type = SelectedTypeItem != null ? SelectedTypeItem.Code : string.Empty;
                        item.SubType = SelectedSubTypeItem != null ? SelectedSubTypeItem.Code : string.Empty;
                        item.TypeDescription = SelectedTypeItem != null ? SelectedTypeItem.Description : string.Empty;
                        item.SubTypeDescription = SelectedSubTypeItem != null ? SelectedSubTypeItem.Description : string.Empty;
                        item.Note = Note.ToCleanString();
                        item.TDescription = item.TypeSubTypeDescription;
                        item.IsEditable = false;
                    }
                }
            }
            // The previous view model is cast to EventEditViewModel to set NoteItWasEdited; any
            // exception, including a failed cast, is swallowed so IsBusy is reset and navigation
            // still happens.
            try
            {
                ((EventEditViewModel)NavService.GetLastViewModel()).NoteItWasEdited = true;
            }
            catch
            { }
            IsBusy = false;
            await NavService.GoBack();
        }

        private bool CanSave()
        {
            return true;
        }


        /// <summary>
        /// All checks for the current rule run and their messages are joined into one alert; for
        /// example, with EditRule 2, a type chosen and no subtype, only the ID0213 texts are added
        /// and false is returned.
        /// </summary>
        private bool Validate()
        {
            var returnValue = true;
            var Messages = string.Empty;

            switch (EditRule)
            {
                // Rule 0 returns at once, skipping the note rule and the alert as well.
                case 0:
                    return true;
                case 1:
                    if (this.SelectedTypeItem == null)
                    {
                        returnValue = false;
                        var Messages0 = _defaultRepository.GetSystemMessage("ID0211", "", 0);
                        foreach (var message in Messages0)
                        {
                            Messages += message.Description;
                        }
                    }
                    break;
                case 2:
                    if (this.SelectedTypeItem == null)
                    {
                        returnValue = false;
                        var Messages1 = _defaultRepository.GetSystemMessage("ID0212", "", 0);
                        foreach (var message in Messages1)
                        {
                            Messages += message.Description;
                        }
                    }
                    if (this.SelectedSubTypeItem == null)
                    {
                        returnValue = false;
                        var Messages2 = _defaultRepository.GetSystemMessage("ID0213", "", 0);
                        foreach (var message in Messages2)
                        {
                            Messages += message.Description;
                        }
                    }
                    break;
                case 3:
                    if (this.SelectedTypeItem == null)
                    {
                        returnValue = false;
                        var Messages3 = _defaultRepository.GetSystemMessage("ID0214", "", 0);
                        foreach (var message in Messages3)
                        {
                            Messages += message.Description;
                        }
                    }
                    if (this.SelectedSubTypeItem == null)
                    {
                        returnValue = false;
                        var Messages4 = _defaultRepository.GetSystemMessage("ID0214", "", 0);
                        foreach (var message in Messages4)
                        {
                            Messages += message.Description;
                        }
                    }
                    if (this.SelectedProductItem == null)
                    {
                        returnValue = false;
                        var Messages5 = _defaultRepository.GetSystemMessage("ID0216", "", 0);
                        foreach (var message in Messages5)
                        {
                            Messages += message.Description;
                        }
                    }
                    break;
            }


            // A second repository rule: when its Value is 1, an empty or null note fails, adding a
            // fixed text followed by the ID0217 messages.
            var rule3 = _eventRepository.GetRuleById("3ba24be6-8192-4a0f-8696-e584937d31ed", Global.Default.CustomerType);
            if (string.IsNullOrEmpty(Note) && rule3.Value == 1)
            {
                returnValue = false;
                Messages += ("Debe escribir una nota");
                var Messages5 = _defaultRepository.GetSystemMessage("ID0217", "", 0);
                foreach (var message in Messages5)
                {
                    Messages += message.Description;
                }
            }

            // Only one alert is shown, whatever the number of failed checks.
            if (!returnValue)
            {
                Dialogs.Alert(Messages, "Aviso", "Continuar");
            }
            return returnValue;

        }




    }
}
