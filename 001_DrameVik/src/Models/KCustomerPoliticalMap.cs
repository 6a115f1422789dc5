/*
 * A political-map contact stored in Realm, keyed by its own id and linked to a customer by the
 * CustomerId string; CustomerPoliticalMapModel holds the same fields for screens.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerPoliticalMap : RealmObject
    {
        /// <summary>
        /// Realm allows only one contact per id.
        /// </summary>
        [PrimaryKey]
        public string CustomerPoliticalMapId { get; set; }

        public string Activity { get; set; }
        public string Area { get; set; }
        /// <summary>
        /// DateTimeOffset? here, while the screen model holds DateTime?.
        /// </summary>
        public DateTimeOffset? BirthDate { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string ContactPeople { get; set; }
        public string CustomerId { get; set; }
        public string CustomerType { get; set; }
        public string Decision { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Interest { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string Name { get; set; }
        public string OtherInfo { get; set; }
        public string Phone { get; set; }
        public string Position { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// A nullable timestamp, so a record can carry a Status with no change date.
        /// </summary>
        public DateTimeOffset? StatusChangeDate { get; set; }
        public string Style { get; set; }
        public int TerritoryId { get; set; }
        public bool Uploaded { get; set; }
        /// <summary>
        /// A nullable timestamp, while the screen model holds a bool.
        /// </summary>
        public DateTimeOffset? Deleted { get; set; }
    }
}
