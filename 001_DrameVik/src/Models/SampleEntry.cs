/*
 * Groups one shipment with its list of detail rows and a sync log entry, so they can be passed
 * around together.
 */
using DrameVik.Services;
using DrameVik.Services.Enum;
using Ninject;
using Realms;
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class SampleEntry
    {
        public KShipments ShipmentInfo { get; set; }
        public List<KShipmentDetails> ShipmentDetailsData { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
