/*
 * Identifies an event, a customer and an optional product, with an optional start and end date.
 */
using System;

namespace DrameVik.Models
{
    public class PromoHelperEventModel
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string EventId { get; set; }
        public string CustomerId { get; set; }
        public int? ProductId { get; set; }
    }
}
