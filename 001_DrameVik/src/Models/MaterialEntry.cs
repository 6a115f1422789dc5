/*
 * Pairs one material shipment with its list of detail rows and a sync log entry.
 */
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class MaterialEntry
    {
        public KShipmentsMaterial ShipmentInfo   { get; set; }
        public List<KShipmentMaterialDetails> ShipmentDetailsData { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
