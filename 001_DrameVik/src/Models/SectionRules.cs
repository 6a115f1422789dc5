/*
 * Realm-stored rule giving a section's visibility for a combination of module code, section code,
 * customer type, sales force id and hierarchy level, keyed by SectionRuleId.
 */
using System;
using System.Reflection;
using Realms;

namespace DrameVik.Models
{
    public class SectionRules : RealmObject, IReflectableType
    {
        [Preserve]
        [PrimaryKey]
        public int SectionRuleId { get; set; }
        [Preserve]
        public string ModuleCode { get; set; }
        [Preserve]
        public string SectionCode { get; set; }
        [Preserve]
        public string SectionName { get; set; }
        [Preserve]
        public string CustomerType { get; set; }
        [Preserve]
        public int SalesForceId { get; set; }
        [Preserve]
        public String HierarchyLevel { get; set; }
        [Preserve]
        public bool Visible { get; set; }

        /// <summary>
        /// Realm needs this parameterless constructor to build instances when reading rows, and
        /// [Preserve] keeps the linker from stripping it.
        /// </summary>
        [Preserve]
        public SectionRules()
        {
        }

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<SectionRules>();
        }
    }
}
