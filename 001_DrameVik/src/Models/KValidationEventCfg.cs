/*
 * Stores a validation event setting as a Realm object, tying a code and enabled flag to a customer
 * type and to entity, field and key names.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KValidationEventCfg : RealmObject
    {
        [PrimaryKey]
        public int ValidationEventCfgId { get; set; }

        public string Code { get; set; }

        public bool Enabled { get; set; }

        public string CustomerType { get; set; }

        public string EntityTable { get; set; }

        public string FieldTable { get; set; }

        public string FieldKey { get; set; }

        public string Description { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        /// <summary>
        /// Because this flag is nullable, a record can hold no upload state at all, which is
        /// distinct from false.
        /// </summary>
        public bool? Uploaded { get; set; }

    }
}
