using System;
using Realms;

/// <summary>
/// This class maps the KEventNote table.  It represent a sales note that was added during an event 
/// 
/// </summary>
namespace DrameVik.Models
{
    public class KEventNote : RealmObject
    {
        /// <summary>
        /// Realm keeps one object per key, and the key cannot be changed once the object is
        /// managed.
        /// </summary>
        [PrimaryKey]
        public string EventNoteId { get; set; }

        public string EventId { get; set; }

        public string NoteType { get; set; }

        /// <summary>
        /// Nullable, so a note need not refer to a product.
        /// </summary>
        public int? ProductId { get; set; }

        public string Note { get; set; }

        public string NoteSubtype { get; set; }

        // If specific info about a record needs to be updated on the server even though
        // the client has the data cached set the field to true in this field to cause it
        // to be included in the sync record set.
        public bool ShouldSync { get; set; }

        // data about when the record was last updated
        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        /// <summary>
        /// Deletion is kept as a timestamp on the object so that it can still be synced.
        /// </summary>
        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }

    }
}
