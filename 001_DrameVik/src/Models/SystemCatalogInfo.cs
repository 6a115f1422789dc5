/*
 * Holds one catalog entry: role, code, description, extra text, an optional sort order and an
 * optional SalesForceId.
 */
using Newtonsoft.Json;

namespace DrameVik.Models
{
    public class SystemCatalogInfo
    {
        public int? SalesForceId { get; set; }

        public string CatalogRole { get; set; }

        public string Code { get; set; }

        public string Extra { get; set; }

        public int? SortOrder { get; set; }

        public string Description { get; set; }

        public SystemCatalogInfo()
        {
        }
    }
}
