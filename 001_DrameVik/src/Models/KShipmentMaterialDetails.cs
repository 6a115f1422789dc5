/*
 * Realm record keyed by ShipmentMaterialDetailId giving the shipped and received quantities of one
 * ProductId under a ShipmentMaterialId, with nullable sync timestamps.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KShipmentMaterialDetails : RealmObject
    {
        [PrimaryKey]
        public string ShipmentMaterialDetailId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public int ProductId { get; set; }
        /// <summary>
        /// Both quantities are nullable, so null and 0 stay distinct.
        /// </summary>
        public int? QuantityReceived { get; set; }
        public int? QuantityShipped { get; set; }
        public string ShipmentMaterialId { get; set; }
        public DateTimeOffset? StatusChangeDate { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
