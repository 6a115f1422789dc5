/*
 * Realm record of a product keyed by the int ProductId, with code, name, type, status, an external
 * id and an optional int PricePerUnit.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KProduct : RealmObject
    {
        [PrimaryKey]
        public int ProductId { get; set; }

        public string ExternalId1 { get; set; }
        public int? PricePerUnit { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public string Status { get; set; }
    }
}
