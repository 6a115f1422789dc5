/*
 * Links a customer to one parameter value, stored in Realm under its own key.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerParameterValue : RealmObject
    {
        [PrimaryKey]
        public string CustomerParameterValueId { get; set; }

        public string CustomerId { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public int TerritoryId { get; set; }
        public bool? Uploaded { get; set; }
        /// <summary>
        /// Both ids are nullable, so a record can name a parameter without a value.
        /// </summary>
        public int? ParameterId { get; set; }
        public int? ParameterValueId { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
    }
}
