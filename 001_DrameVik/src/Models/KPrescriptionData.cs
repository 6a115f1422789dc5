/*
 * Defines a Realm-persisted record of prescription figures for one period, market key and product
 * key, stored and looked up through Realm by its integer primary key.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KPrescriptionData : RealmObject
    {
        /// <summary>
        /// Realm requires this key to be unique, so adding a second object with an existing id
        /// needs an update-mode add.
        /// </summary>
        [PrimaryKey]
        public int PrescriptionDataId { get; set; }
        public String ExternalId2 { get; set; }
        public int Period { get; set; }
        public String MarketKey { get; set; }
        public String ProductKey { get; set; }
        public int Rx { get; set; }
        public double Ms { get; set; }
        public double Growth { get; set; }
        public int Quintile { get; set; }
        public int? Mat { get; set; }
        public int? Qtr { get; set; }
        public int? Ytd { get; set; }
        public int? Sequence { get; set; }
        public String PrescriptionDescription { get; set; }
        public int? SalesForceId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
