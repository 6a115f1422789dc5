using DrameVik.Modules.Extensions;
using DrameVik.Modules.Logger;
using DrameVik.Services;
using DrameVik.Services.Business;
using DrameVik.Services.Enum;
using DrameVik.Services.Interface;
using DrameVik.Services.Models;
using Ninject;
using Realms;
using System.Collections.Generic;

namespace DrameVik.Models
{
    /// <summary>
    /// Groups a shipment, its detail rows and its sync log entry. ShipmentDetailsData starts null,
    /// not empty.
    /// </summary>
    public class SampleEntry
    {
        public KShipments ShipmentInfo { get; set; }
        public List<KShipmentDetails> ShipmentDetailsData { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
