/*
 * Realm-persisted record of one product's name and integer stock counts; ProductId is the primary
 * key, so the store holds one row per product.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KMaterialInfo : RealmObject
    {
        [PrimaryKey]
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Delivered { get; set; }
        public int Available { get; set; }
        public int Residual { get; set; }
        public int Recipt { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
