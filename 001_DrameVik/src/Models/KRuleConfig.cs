/*
 * Stores a configuration row as a Realm object, keyed by the integer RuleCofigId and holding an
 * optional integer Value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;
using System;

namespace DrameVik.Models
{
    public class KRuleConfig : RealmObject
    {
        [PrimaryKey]
        public int RuleCofigId { get; set; }

        public string SystemRuleId { get; set; }

        public int? SalesForceId { get; set; }

        public string CustomerType { get; set; }

        /// <summary>
        /// Nullable, so a row can hold no value, which is distinct from zero.
        /// </summary>
        public int? Value { get; set; }

        public DateTimeOffset? LastUpdate { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }
    }
}
