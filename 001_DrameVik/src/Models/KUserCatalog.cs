/*
 * Realm record of a catalog entry keyed by the int UserCatalogId; unlike KSystemCatalog, it also
 * has a CustomerType.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KUserCatalog : RealmObject
    {
        [PrimaryKey]
        public int UserCatalogId { get; set; }

        public string CatalogRole { get; set; }
        public string Code { get; set; }
        public string CustomerType { get; set; }
        public string Extra { get; set; }
        public int? SalesForceId { get; set; }
        public int? SortOrder { get; set; }
        public string Status { get; set; }
    }
}
