/*
 * Holds one prescription record for a customer, keyed by period, market and product, with count
 * fields and a share value; SalesForceId and quintile may be null.
 */
namespace DrameVik.Models
{
    public class CustomerRxModel
    {
        public string Id { get; set; }
        public string CustomerId { get; set; }
        public int Period { get; set; }
        public string MarketKey { get; set; }
        public string ProductKey { get; set; }
        public int Rx { get; set; }
        public double Ms { get; set; }
        public int Qtr { get; set; }
        public int Mat { get; set; }
        public int Ytd { get; set; }
        public string PrescriptionDescription { get; set; }
        public int? SalesForceId { get; set; }
        public int? quintile { get; set; }
    }
}
