/*
 * A customer record stored in Realm. Its dates are DateTimeOffset because Realm for .NET stores
 * that type rather than DateTime, and Extend converts them for display. Most of the other fields
 * are nullable, so a record can exist with only its key set.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomer : RealmObject
    {
        /// <summary>
        /// Realm allows one object per key, so adding a second object with the same CustomerId
        /// throws unless the add is made in update mode.
        /// </summary>
        [PrimaryKey]
        public string CustomerId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? CreationDate { get; set; }
        public int? CreatorEmployeeId { get; set; }
        public int? CreatorTerritoryId { get; set; }
        public string CustomerType { get; set; }
        public string Email { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string License { get; set; }
        public string License2 { get; set; }
        public string License3 { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string Name4 { get; set; }
        public string Rfc { get; set; }
        public string Specialty1 { get; set; }
        public string Specialty2 { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? StatusChangeDate { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// A nullable bool, so it has three states (null, false and true), unlike the plain bool
        /// used by some other records.
        /// </summary>
        public bool? Uploaded { get; set; }
        public string ValueClass { get; set; }
        /// <summary>
        /// A nullable timestamp rather than a bool flag.
        /// </summary>
        public DateTimeOffset? Deleted { get; set; }
    }
}
