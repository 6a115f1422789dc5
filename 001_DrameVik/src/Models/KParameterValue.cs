/*
 * Realm record keyed by ParameterValueId that belongs to a parameter through ParameterId, with a
 * description.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KParameterValue : RealmObject
    {
        [PrimaryKey]
        public int ParameterValueId { get; set; }

        public int ParameterId { get; set; }
        public string Description { get; set; }
    }
}
