/*
 * Maps one geography area to a Realm table, keyed by an integer id, with a description, a level
 * string and nullable timestamps.
 */
using Realms;
using System;
namespace DrameVik.Models
{
    /// <summary>
    /// Realm object to store Geography Areas in the local database
    /// </summary>
    [Preserve(AllMembers = true)]
    public class KGeographyArea : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public int GeographyAreaId { get; set; }

        [Preserve]
        public string Description { get; set; }

        [Preserve]
        public string GeographyLevel { get; set; }

        /// <summary>
        /// Plain nullable integer rather than a Realm relationship, so any link to a parent area is
        /// by id only.
        /// </summary>
        [Preserve]
        public int? ParentAreaId { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

    }
}
