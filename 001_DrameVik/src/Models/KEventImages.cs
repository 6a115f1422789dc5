/*
 * Defines a Realm-persisted event image record with its own string key, tied to an event, customer
 * and territory only by plain id values rather than Realm object links.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEventImages : RealmObject
    {
        public KEventImages() { }
        [PrimaryKey]
        public string EventImagesId { get; set; }

        public int TerritoryId { get; set; }

        public string CustomerId { get; set; }

        public string CustomerType { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public DateTimeOffset? ChangeDate { get; set; }

        public DateTimeOffset? RegisterDatetime { get; set; }

        /// <summary>
        /// The raw image bytes are kept inside the record itself, beside ImageType.
        /// </summary>
        public byte[] Image { get; set; }

        public string EventId { get; set; }

        /// <summary>
        /// Unlike the nullable Uploaded flag, ShouldSync has no null state and defaults to false.
        /// </summary>
        public bool ShouldSync { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }

        public string ImageType { get; set; }
    }
}
