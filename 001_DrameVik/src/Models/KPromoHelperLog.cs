/*
 * Realm-persisted log entry tying an employee and territory to a transaction date, with optional
 * period, event, customer, product and promo-helper references.
 */
using System;
using Realms;
namespace DrameVik.Models
{
    public class KPromoHelperLog : RealmObject
    {
        /// <summary>
        /// String primary key, so each stored log needs its own unique PromoHelperLogId.
        /// </summary>
        [PrimaryKey]
        public string PromoHelperLogId { get; set; }
        public int TerritoryId { get; set; }
        public int EmployeeId { get; set; }
        public DateTimeOffset TransactionDate { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public string EventId { get; set; }
        public string CustomerId { get; set; }
        public int? ProductId { get; set; }
        public string PromoHelperId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        /// <summary>
        /// Nullable, so it can be true, false or unset.
        /// </summary>
        public bool? Uploaded { get; set; }
    }
}
