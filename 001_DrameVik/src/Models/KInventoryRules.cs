/*
 * Defines a Realm-persisted inventory rule record holding display text, a field reference,
 * visibility and mandatory flags, an ordering number and change timestamps, with Realm mapping
 * each public auto-property to a column.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KInventoryRules : RealmObject
    {
        /// <summary>
        /// Realm keys records by this id, so adding a second object with an existing id without
        /// requesting an update throws.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public int InventoryRulesId { get; set; }
        [Preserve]
        public string Name { get; set; }
        [Preserve]
        public string Description { get; set; }
        /// <summary>
        /// Renaming this persisted property renames its stored column, which changes the Realm
        /// schema.
        /// </summary>
        [Preserve]
        public string FielName { get; set; }
        /// <summary>
        /// The nullable bools and ints become optional columns, so null stays distinct from false
        /// or zero.
        /// </summary>
        [Preserve]
        public bool? Visible { get; set; }
        [Preserve]
        public bool? Mandatory { get; set; }
        [Preserve]
        public int? Sequence { get; set; }
        [Preserve]
        public string CustomerType { get; set; }
        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }
        [Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }
        [Preserve]
        public DateTimeOffset? Deleted { get; set; }
        [Preserve]
        public string RowChanges { get; set; }
        [Preserve]
        public bool? LastValue { get; set; }
    }
}
