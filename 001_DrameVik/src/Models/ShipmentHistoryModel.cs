/*
 * One shipment: when it was sent and, if it has arrived, when it was received, with its status
 * code, status description, comment and two flags.
 */
using System;

namespace DrameVik.Models
{
    public class ShipmentHistoryModel
    {
        public string ID { get; set; }
        public DateTime ShipmentDate { get; set; }
        public DateTime? ReceptionDate { get; set; }
        public string EventDateDescription { get; set; }
        public string Status { get; set; }
        public string StatusDescription { get; set; }
        public string Comment { get; set; }
        public bool IsPend { get; set; }
        public bool IsRecip { get; set; }
    }
}
