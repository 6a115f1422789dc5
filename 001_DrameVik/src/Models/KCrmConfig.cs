/*
 * Declares a Realm-stored record with one integer key, text fields, nullable counters and flags,
 * and three nullable timestamps. It has no methods, so any reading, writing and filtering of these
 * rows happens through Realm queries elsewhere.
 */
using System;
using Realms;
namespace DrameVik.Models
{
    /// <summary>
    /// Preserve with AllMembers keeps the linker from stripping members that Realm reaches only by
    /// reflection.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    public class KCrmConfig : RealmObject
    {
        /// <summary>
        /// Realm needs this key to be unique within the class, so adding a second object with an
        /// existing CrmConfigId fails unless it is written as an update.
        /// </summary>
        [PrimaryKey]
        [Realms.Preserve]
        public int CrmConfigId { get; set; }

        [Realms.Preserve]
        public string CrmSection { get; set; }

        [Realms.Preserve]
        public string CrmField { get; set; }

        [Realms.Preserve]
        public string CustomerType { get; set; }

        [Realms.Preserve]
        public int? SalesForceId { get; set; }

        [Realms.Preserve]
        public string Label { get; set; }

        /// <summary>
        /// Visible is not nullable, so it defaults to false, while the nullable flags below can
        /// also hold null.
        /// </summary>
        [Realms.Preserve]
        public bool Visible { get; set; }

        [Realms.Preserve]
        public bool? Editable { get; set; }

        [Realms.Preserve]
        public bool? Required { get; set; }

        [Realms.Preserve]
        public string RequiredMessage { get; set; }

        [Realms.Preserve]
        public int? Sort { get; set; }

        [Realms.Preserve]
        public string ValidationType { get; set; }

        [Realms.Preserve]
        public bool? CustomerRegistration { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Realms.Preserve]
        public string CrmType { get; set; }

        [Realms.Preserve]
        public string DataField { get; set; }

        [Realms.Preserve]
        public string DataModel { get; set; }
    }
}
