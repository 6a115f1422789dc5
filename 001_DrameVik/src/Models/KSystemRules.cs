/*
 * Stores system rules as Realm objects keyed by a string id, holding names, descriptions, alert
 * text, two optional integers, nullable flags and a last-updated time.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    /// <summary>
    /// Realm object to store System Rules in the local database
    /// </summary>
    [Preserve(AllMembers = true)]
    public class KSystemRules : RealmObject
    {
        /// <summary>
        /// Realm allows one object per distinct key string, so adding a duplicate without update
        /// throws.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string SystemRuleId { get; set; }

        [Preserve]
        public string RuleName { get; set; }

        [Preserve]
        public string RuleDescription { get; set; }

        [Preserve]
        public int? SalesForceId { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        [Preserve]
        public int? Value { get; set; }

        [Preserve]
        public string ShortDescription { get; set; }

        /// <summary>
        /// Nullable booleans here and below keep three states: null, false and true.
        /// </summary>
        [Preserve]
        public bool? Editable { get; set; }

        [Preserve]
        public bool? Validation { get; set; }

        [Preserve]
        public string AlertText { get; set; }

        [Preserve]
        public bool? NumEdition { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

    }
}
