/*
 * A customer note stored in Realm, keyed by its own id, with its date held both as recorded and in
 * UTC along with the zone hour.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerNote : RealmObject
    {
        [PrimaryKey]
        public string CustomerNoteId { get; set; }

        public string CustomerId { get; set; }
        public DateTimeOffset? DateNote { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string Note { get; set; }
        public string NoteSubtype { get; set; }
        public string NoteType { get; set; }
        public string Status { get; set; }
        public int TerritoryId { get; set; }
        /// <summary>
        /// Pairs with UtcDateNote to show the note's time in the zone where it was written, via
        /// ToSafeDateTimeCalculatingByOffset.
        /// </summary>
        public int? TimeZoneHour { get; set; }
        public bool Uploaded { get; set; }
        public DateTimeOffset? UtcDateNote { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
    }
}
