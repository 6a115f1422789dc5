/*
 * Defines a Realm-persisted distributor record keyed by customer id, holding type, subtype,
 * company and link strings plus nullable timestamps and an upload flag.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KDistributor : RealmObject
    {
        public KDistributor() { }
        #region PROPERTIES

        /// <summary>
        /// Realm treats CustomerId as the primary key, so two stored distributors cannot share one
        /// value.
        /// </summary>
        [PrimaryKey]
        public string CustomerId { get; set; }
        public string DistributorType { get; set; }
        public string DistributorSubtype { get; set; }
      
        public string CompanyId { get; set; }
        public string Url { get; set; }
        public string Social { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }

        #endregion
    }
}
