/*
 * Realm record keyed by ShipmentMaterialId with the same date, status and sync property names as
 * KShipments, stored as a separate type.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KShipmentsMaterial : RealmObject
    {
        [PrimaryKey]
        public string ShipmentMaterialId { get; set; }

        /// <summary>
        /// Here ClientLastUpdated and LastUpdated are nullable, while ShipmentDate stays
        /// non-nullable as in KShipments.
        /// </summary>
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string Comments { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? ReceptionDate { get; set; }
        public DateTimeOffset ShipmentDate { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? StatusChangeDate { get; set; }
        public int? TimeZoneHour { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? UtcReceptionDate { get; set; }
        public DateTimeOffset? UtcShipmentDate { get; set; }
        public DateTimeOffset? UtcStatusChangeDate { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
