/*
 * Has the same fields as SystemCatalogInfo plus a CustomerType code; EventModel keeps one of these
 * as its SelectedSortTypeItem.
 */
using Newtonsoft.Json;

namespace DrameVik.Models
{
    public class UserCatalogInfo
    {
        public int? SalesForceId { get; set; }

        public string CatalogRole { get; set; }

        public string Code { get; set; }

        public string Extra { get; set; }

        public int? SortOrder { get; set; }

        public string Description { get; set; }

        public string CustomerType { get; set; }

        public UserCatalogInfo()
        {
        }
    }
}
