/*
 * Holds the state of the visit-notes editor: the type, subtype and product catalogs, the text
 * being written, and the note being edited. AddNote, or picking a note in EventNoteCollection,
 * switches StartEditNote and BeginEditNote into edit mode. SaveNote validates the input, writes it
 * into the picked note or into a new note appended to the collection, raises NoteItWasEdited and
 * the one-shot flag read by ValidateNoteG, and then resets the editor through ClearNote.
 * CancelNote resets it without saving. Choosing a type reloads the subtype catalog from the
 * repository for SelectedItem's customer type, so SelectedItem must be set before a type is
 * chosen. A derived view model such as EventVirtualCallViewModel fills the catalogs in its Init.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The visit and its notes section, shared by the visit register (EventEditViewModel) and the
    /// virtual visit completion (EventVirtualCallViewModel).
    /// </summary>
    public abstract class EventNotesViewModel<TParameter> : BaseViewModel<TParameter>
    {
        /// <summary>
        /// Protected so that derived view models load their own catalogs through the same
        /// repository.
        /// </summary>
        protected readonly IEventRepository _eventRepository;
        private EventModel _selectedItem;
        private UserCatalogInfo _noteType, _noteSubType;
        private EventProductModel _noteProduct;
        private EventNoteModel _selectedNoteModel;
        private string _note;
        /// <summary>
        /// StartEditNote and BeginEditNote are kept opposite to each other by AddNote,
        /// SelectedNoteModel and ClearNote; the editor starts closed. _validNote is the one-shot
        /// result consumed by ValidateNoteG.
        /// </summary>
        private bool _startEditNote = true, _beginEditNote, _noteItWasEdited, _validNote;
        private Command _addNote, _saveNote, _cancelNote;

        protected EventNotesViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
        }

        public EventModel SelectedItem { get => _selectedItem; set => Set(ref _selectedItem, value); }
        public ObservableCollection<EventNoteModel> EventNoteCollection { get; } = new ObservableCollection<EventNoteModel>();
        public ObservableCollection<UserCatalogInfo> NoteTypeCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<UserCatalogInfo> NoteSubTypeCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<EventProductModel> NoteProductCollection { get; } = new ObservableCollection<EventProductModel>();
        public bool StartEditNote { get => _startEditNote; set => Set(ref _startEditNote, value); }
        public bool BeginEditNote { get => _beginEditNote; set => Set(ref _beginEditNote, value); }
        public string Note { get => _note; set => Set(ref _note, value); }
        public EventProductModel NoteSelectedProductItem { get => _noteProduct; set => Set(ref _noteProduct, value); }
        public UserCatalogInfo NoteSelectedSubTypeItem { get => _noteSubType; set => Set(ref _noteSubType, value); }

        /// <summary>
        /// Set by EventNoteViewModel when a note was written on the note page.
        /// </summary>
        public bool NoteItWasEdited { get => _noteItWasEdited; set => Set(ref _noteItWasEdited, value); }

        /// <summary>
        /// Whether a note needs its type; the register page asks it only while the type field shows.
        /// </summary>
        protected virtual bool NoteTypeRequired => true;

        public UserCatalogInfo NoteSelectedTypeItem
        {
            get => _noteType;
            set
            {
                // Set returns true only on a real change, so assigning the same type again keeps
                // the current subtype list. A null type leaves an empty subtype list. A non-null
                // type reads SelectedItem.CustomerType, so SelectedItem must not be null at that
                // point.
                if (Set(ref _noteType, value))
                    Fill(NoteSubTypeCollection, value == null ? new List<UserCatalogInfo>() : _eventRepository.GetEventNoteSubType(value.Code, SelectedItem.CustomerType));
            }
        }

        /// <summary>
        /// Choosing a note in the list opens it for editing. The list clears its selection at once,
        /// which leaves the note under edit as it is.
        /// </summary>
        public EventNoteModel SelectedNoteModel
        {
            get => _selectedNoteModel;
            set
            {
                // Set returns false when the note already under edit is picked again, so its
                // fields are not reloaded over unsaved edits.
                if (value == null || !Set(ref _selectedNoteModel, value))
                    return;
                StartEditNote = false;
                BeginEditNote = true;
                // The type is assigned first because its setter loads the subtype catalog that the
                // next line searches. If the stored type code is not in NoteTypeCollection, the
                // type becomes null, the subtypes empty, and the subtype null as well.
                NoteSelectedTypeItem = NoteTypeCollection.FirstOrDefault(s => s.Code == value.Type);
                NoteSelectedSubTypeItem = NoteSubTypeCollection.FirstOrDefault(s => s.Code == value.SubType);
                NoteSelectedProductItem = NoteProductCollection.FirstOrDefault(s => s.ProductId == value.ProductId);
                Note = value.Note;
            }
        }

        /// <summary>
        /// Reports (once) that the last note was saved, so the notes section can close.
        /// </summary>
        public bool ValidateNoteG()
        {
            // Read-and-reset: after one save the first call returns true and any later call
            // returns false, until the next save.
            var valid = _validNote;
            _validNote = false;
            return valid;
        }

        public Command AddNote => _addNote ?? (_addNote = new Command(() =>
        {
            // The backing field is cleared directly because the property setter ignores null; with
            // it null, SaveNote creates a new note.
            _selectedNoteModel = null;
            StartEditNote = false;
            BeginEditNote = true;
        }));

        public Command CancelNote => _cancelNote ?? (_cancelNote = new Command(ClearNote));

        private void ClearNote()
        {
            StartEditNote = true;
            BeginEditNote = false;
            // Through the property, a null type also empties NoteSubTypeCollection.
            NoteSelectedTypeItem = null;
            NoteSelectedSubTypeItem = null;
            NoteSelectedProductItem = null;
            Note = "";
            // Clearing the edited note makes the next save add a new note instead of overwriting
            // this one.
            _selectedNoteModel = null;
        }

        public Command SaveNote => _saveNote ?? (_saveNote = new Command(async () =>
        {
            // Whitespace-only text is always rejected. A missing type is rejected only while
            // NoteTypeRequired is true; with an override returning false, text alone passes.
            if (string.IsNullOrWhiteSpace(Note) || (NoteTypeRequired && NoteSelectedTypeItem == null))
            {
                await Dialogs.AlertAsync("Capture el tipo y el texto de la nota", "Aviso");
                return;
            }
            // An edited note is the instance taken from the list, so it is changed in place; a new
            // note gets a fresh GUID ID and the visit's ID.
            var note = SelectedNoteModel ?? new EventNoteModel { ID = Guid.NewGuid().ToString(), EventId = SelectedItem.ID };
            // Missing selections are stored as empty codes and descriptions and as product ID 0,
            // while ProductName stays null.
            note.Type = NoteSelectedTypeItem?.Code ?? "";
            note.TypeDescription = NoteSelectedTypeItem?.Description ?? "";
            note.SubType = NoteSelectedSubTypeItem?.Code ?? "";
            note.SubTypeDescription = NoteSelectedSubTypeItem?.Description ?? "";
            note.ProductId = NoteSelectedProductItem?.ProductId ?? 0;
            note.ProductName = NoteSelectedProductItem?.ProductName;
            note.Note = Note.ToCleanString();
            note.EventDate = DateTime.Now;
            note.TDescription = note.TypeSubTypeDescription;
            note.IsEditable = false;
            // Only new notes are appended; an edited note is already in the collection and is
            // flagged IsEdited.
            if (SelectedNoteModel == null)
                EventNoteCollection.Add(note);
            else
                note.IsEdited = true;
            // Both flags are set before ClearNote, which leaves them untouched, so the caller
            // still sees the save.
            NoteItWasEdited = true;
            _validNote = true;
            ClearNote();
        }));
    }
}
