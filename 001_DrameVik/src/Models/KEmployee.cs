/*
 * Realm record of an employee keyed by the int EmployeeId, holding names, two emails, two phones,
 * a photo as bytes and sync timestamps.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEmployee : RealmObject
    {
        [PrimaryKey]
        public int EmployeeId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string Email1 { get; set; }
        public string Email2 { get; set; }
        public string FirstName { get; set; }
        public string Gender { get; set; }
        public string LastName1 { get; set; }
        public string LastName2 { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string MiddleName { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        /// <summary>
        /// Photo holds the raw image bytes inside the record itself and is null when no photo is
        /// stored.
        /// </summary>
        public byte[] Photo { get; set; }
        public string Title { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
