/*
 * Declares a promotion record that Realm stores and keys by a string id, holding a start and end
 * date window, an image as raw bytes, and nullable update and deletion times.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    /// <summary>
    /// Conditional = false keeps every member through linking even when the type looks unused.
    /// </summary>
    [Preserve(AllMembers = true, Conditional = false)]
    public class KPromoHelper : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public string PromoHelperId { get; set; }

        [Preserve]
        public string Description { get; set; }

        [Preserve]
        public string PromoType { get; set; }

        [Preserve]
        public DateTimeOffset CreatedDate { get; set; }

        [Preserve]
        public DateTimeOffset StartDate { get; set; }

        [Preserve]
        public DateTimeOffset EndDate { get; set; }

        [Preserve]
        public string ProductId { get; set; }

        [Preserve]
        public byte[] PromoImage { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Preserve]
        public string Title { get; set; }
    }
}
