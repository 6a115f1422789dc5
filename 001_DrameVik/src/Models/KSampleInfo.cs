/*
 * Declares a Realm-stored per-product record of integer counts, keyed by ProductId, which is an
 * int here while KPromoHelper holds its ProductId as a string.
 */
using System;
using Realms;


namespace DrameVik.Models
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class KSampleInfo : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public int ProductId { get; set; }


        [Preserve]
        public string ProductName { get; set; }

        [Preserve]
        public int Delivered { get; set; }

        [Preserve]
        public int Available { get; set; }

        [Preserve]
        public int Residual { get; set; }

        [Preserve]
        public int Recipt { get; set; }

        /// <summary>
        /// Nullable, so a record with no set time stays null.
        /// </summary>
        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
