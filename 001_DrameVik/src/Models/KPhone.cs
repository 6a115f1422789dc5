/*
 * Realm record of a phone keyed by PhoneId and tied to a CustomerId and optionally an AddressId.
 * It holds the number, code, extension, type, owner, notes, status and sync timestamps.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KPhone : RealmObject
    {
        [PrimaryKey]
        public string PhoneId { get; set; }

        public string AddressId { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string Code { get; set; }
        public string CustomerId { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public string Extension { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Number, Code and Extension are separate strings, and nothing here joins or validates
        /// them.
        /// </summary>
        public string Number { get; set; }
        public string PhoneOwner { get; set; }
        public string PhoneType { get; set; }
        public string Status { get; set; }
        public bool? Uploaded { get; set; }
    }
}
