/*
 * Stores a note tied to an event via EventId as a Realm object, with a type, a subtype, the note
 * text and nullable timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;
using System;

namespace DrameVik.Models
{
    public class KEventNoteClarification : RealmObject
    {
        /// <summary>
        /// Realm keeps this key unique, so adding a second object with the same Id fails unless the
        /// write is an update.
        /// </summary>
        [PrimaryKey]
        public string EventNoteClarificationId { get; set; }

        public string EventId { get; set; }

        public string NoteType { get; set; }

        public string NoteSubtype { get; set; }

        public string Note { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        /// <summary>
        /// Nullable, so a stored record can leave this unset instead of true or false.
        /// </summary>
        public bool? Uploaded { get; set; }
    }
}
