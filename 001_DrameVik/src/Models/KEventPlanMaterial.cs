using System;


/// <summary>
/// This class maps the KPlanMaterial table.  It represent a concrete sample 
/// 
/// </summary>
namespace DrameVik.Models
{
    /// <summary>
    /// Used when downloading data, since the Guid datatype does not exist in SQLite and we can't download the data with the tabledefinition
    /// </summary>
    public class KEventPlanMaterial
    {
        /// <summary>
        /// This is a plain class, not a RealmObject, so Realm never stores these rows and nothing
        /// enforces key uniqueness.
        /// </summary>
        public String EventPlanMaterialId { get; set; }
        public String EventPlanId { get; set; }
        public int? ProductId { get; set; }
        public int? Quantity { get; set; }

        // Data about when the record was last updated
        public bool ShouldSync { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public string RowChanges { get; set; }
    }
}
