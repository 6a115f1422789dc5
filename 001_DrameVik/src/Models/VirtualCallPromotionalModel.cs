/*
 * One promotional item for a virtual call: the product id and name, a type, a Sequence number, a
 * URL and notes.
 */
using System;

namespace DrameVik.Models
{
    public class VirtualCallPromotionalModel
    {
        public string ID { get; set; }
        public int ProductId { get; set; }
        public string Type { get; set; }
        public int Sequence { get; set; }
        public string Url { get; set; }
        public string Notes { get; set; }
        public string ProductName { get; set; }
    }

}
