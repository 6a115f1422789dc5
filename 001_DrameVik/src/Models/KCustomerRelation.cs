/*
 * Realm record keyed by CustomerRelationId that links a ParentCustomerId to a ChildCustomerId,
 * with an optional AddressId, type and subtype strings, status and sync timestamps.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerRelation : RealmObject
    {
        [PrimaryKey]
        public string CustomerRelationId { get; set; }

        public string AddressId { get; set; }
        public string ChildCustomerId { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// CreatorTerritoryId is a non-nullable int, so an unset value reads as 0 rather than null.
        /// </summary>
        public int CreatorTerritoryId { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string ParentCustomerId { get; set; }
        public string RelationSubtype { get; set; }
        public string RelationType { get; set; }
        public string Status { get; set; }
        public bool? Uploaded { get; set; }
    }
}
