/*
 * Declares a Realm-stored file attached to a promotion, with its content kept as raw bytes;
 * PromoHelperId is a plain string, not a Realm relationship, so tying it to a KPromoHelper means
 * matching values.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class KPromoHelperDetails : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public string PromoHelperDetailsId { get; set; }

        [Preserve]
        public string Description { get; set; }

        [Preserve]
        public string FileType { get; set; }

        [Preserve]
        public bool MainEntry { get; set; }

        [Preserve]
        public string FileName { get; set; }

        [Preserve]
        public byte[] FileStream { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

        /// <summary>
        /// Nothing here checks that a matching parent record exists.
        /// </summary>
        [Preserve]
        public string PromoHelperId { get; set; }

        [Preserve]
        public string Path { get; set; }
    }
}
