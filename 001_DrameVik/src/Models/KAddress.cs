/*
 * Defines an address record stored by Realm, with nullable identifiers, timestamps and flags so
 * any of them can stay unset.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KAddress : Realms.RealmObject
    {
        /// <summary>
        /// Realm requires a distinct AddressId for each stored address; adding a duplicate key
        /// fails unless the write is an update.
        /// </summary>
        [Realms.PrimaryKeyAttribute()]
        public string AddressId { get; set; }

        public string AddressType { get; set; }

        public string Line1Address { get; set; }

        public string Line2Address { get; set; }

        public string Line3Address { get; set; }

        public string Reference { get; set; }

        /// <summary>
        /// Nullable, so an unset identifier is stored as null rather than zero.
        /// </summary>
        public int? CountryId { get; set; }

        public int? StateId { get; set; }

        public int? CityId { get; set; }

        public int? MunicipalityId { get; set; }

        public int? ZoneId { get; set; }

        public int? PostalCodeId { get; set; }

        public int? BrickId { get; set; }

        public string ExternalId1 { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }
    }
}
