/*
 * Holds one geography area row: its id, description, level and an optional parent area id.
 */
namespace DrameVik.Models
{
    public class GeoCatalog
    {
        public int GeographyAreaId { get; set; }

        public string Description { get; set; }

        public string GeographyLevel { get; set; }

        public int? ParentAreaId { get; set; }

        public GeoCatalog()
        {
        }
    }
}
