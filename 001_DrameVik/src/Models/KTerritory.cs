/*
 * Realm record of a territory keyed by the int TerritoryId, with a name, a non-nullable
 * SalesForceId, an optional EmployeeId and descriptive strings.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KTerritory : RealmObject
    {
        [PrimaryKey]
        public int TerritoryId { get; set; }

        public int? EmployeeId { get; set; }
        public string ExternalId2 { get; set; }
        public string Name { get; set; }
        public int SalesForceId { get; set; }
        public string VirtualDescription { get; set; }
    }
}
