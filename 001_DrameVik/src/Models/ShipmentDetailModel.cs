/*
 * One product line of a shipment: which product, how many units were sent and received (either
 * count may be unset) and when its status last changed.
 */
using System;

namespace DrameVik.Models
{
    public class ShipmentDetailModel
    {
        public string ID { get; set; }
        public string ShipmentId { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int? QuantityShipped { get; set; }
        public int? QuantityReceived { get; set; }
        public DateTime? StatusChangeDate { get; set; }
    }
}
