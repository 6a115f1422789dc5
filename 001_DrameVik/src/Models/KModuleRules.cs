/*
 * Defines a Realm-persisted module rule keyed by ModulesRuleId, pairing a module name and code
 * with a SalesForceId, a hierarchy level, a visibility flag and change timestamps.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KModuleRules : RealmObject
    {
        /// <summary>
        /// Preserve keeps the linker from stripping these members, which Realm needs in order to
        /// map them.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public int ModulesRuleId { get; set; }
        [Preserve]
        public string ModuleName { get; set; }
        [Preserve]
        public string ModuleCode { get; set; }
        [Preserve]
        public int SalesForceId { get; set; }
        [Preserve]
        public string HierarchyLevel { get; set; }
        /// <summary>
        /// Visible is a plain bool, so a new object reads false until it is set.
        /// </summary>
        [Preserve]
        public bool Visible { get; set; }
        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }
        [Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }
        [Preserve]
        public DateTimeOffset? Deleted { get; set; }
        [Preserve]
        public string RowChanges { get; set; }
    }
}
