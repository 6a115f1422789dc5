/*
 * Realm record of a catalog entry keyed by the int SystemCatalogId, with code, role, status, an
 * Extra string, and an optional SalesForceId and SortOrder.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSystemCatalog : RealmObject
    {
        [PrimaryKey]
        public int SystemCatalogId { get; set; }

        public string Status { get; set; }
        public int? SalesForceId { get; set; }
        public string CatalogRole { get; set; }
        public string Code { get; set; }
        public string Extra { get; set; }
        public int? SortOrder { get; set; }
    }
}
