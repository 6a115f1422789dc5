using System;
using Realms;

namespace DrameVik.Models
{
    public class KSystemCatalog : RealmObject
    {
        [PrimaryKey]
        public int SystemCatalogId { get; set; }

        public string Status { get; set; }
    }
}
