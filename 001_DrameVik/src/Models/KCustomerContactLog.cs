/*
 * A customer contact record stored in Realm, keyed by its own id and linked to a customer by the
 * CustomerId string.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerContactLog : RealmObject
    {
        [PrimaryKey]
        public string CustomerContactsLogId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? ContactDate { get; set; }
        public string ContactType { get; set; }
        public string CustomerId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public int TerritoryId { get; set; }
        /// <summary>
        /// A plain bool here, while KCustomer and KCustomerCallPlan use bool?.
        /// </summary>
        public bool Uploaded { get; set; }
    }
}
