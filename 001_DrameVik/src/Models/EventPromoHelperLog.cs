/*
 * Records one promo helper use: the territory, employee and promo helper, when it happened, and
 * for which event, customer and optional product. The start and end may be null.
 */
using System;

namespace DrameVik.Models
{
    public class EventPromoHelperLog
    {
        public string PromoHelperLogId { get; set; }
        public int TerritoryId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime TransactionDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string EventId { get; set; }
        public string CustomerId { get; set; }
        public int? ProductId { get; set; }
        public string PromoHelperId { get; set; }
    }
}
