/*
 * Realm record keyed by the int SalesForceId, with a description and one external id.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSalesForce : RealmObject
    {
        [PrimaryKey]
        public int SalesForceId { get; set; }

        public string Description { get; set; }
        public string ExternalId1 { get; set; }
    }
}
