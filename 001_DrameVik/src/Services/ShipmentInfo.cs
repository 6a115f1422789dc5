using System.Collections.Generic;

namespace DrameVik.Models
{
    /// <summary>
    /// Request and answer of Shipment/PullSampleData and MaterialShipment/PullMaterialData: the
    /// territory asked for, and the stock of each product (delivered, available, residual).
    /// </summary>
    public class ShipmentInfo
    {
        public int TerritoryId { get; set; }
        public List<SampleEntryModel> Prod { get; set; }
    }
}
