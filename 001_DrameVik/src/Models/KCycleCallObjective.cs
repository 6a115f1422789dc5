/*
 * Defines a Realm-persisted record that ties a cycle id and a customer type string to an integer
 * call objective, with nullable sync flag, timestamps and a row-changes string; reads and writes
 * go through a Realm instance.
 */
using Realms;
using System;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    [Preserve(AllMembers = true)]
    public class KCycleCallObjective : RealmObject
    {
        /// <summary>
        /// Realm keeps this key unique, so adding another object with the same id throws unless it
        /// is written as an update.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public int CycleCallObjectiveId { get; set; }

        [Preserve]
        public int CycleId { get; set; }

        [Preserve]
        public string CustomerType { get; set; }

        [Preserve]
        public int CallObjective { get; set; }

        [Preserve]
        public bool? ShouldSync { get; set; }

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
