/*
 * Realm record keyed by the int ExceptionRuleId holding a SystemRuleId, an optional Value, a
 * territory and a customer type, plus creation and expiration times in local and Utc forms with a
 * TimeZoneHour.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KExceptionRules : RealmObject
    {
        [PrimaryKey]
        public int ExceptionRuleId { get; set; }

        public DateTimeOffset? CreatedDatetime { get; set; }
        public string CustomerType { get; set; }
        public DateTimeOffset? ExpirationDatetime { get; set; }
        public string SystemRuleId { get; set; }
        public int? TerritoryId { get; set; }
        public int? TimeZoneHour { get; set; }
        public DateTimeOffset? UtcCreatedDatetime { get; set; }
        public DateTimeOffset? UtcExpirationDatetime { get; set; }
        public int? Value { get; set; }
    }
}
