/*
 * Realm record of a parameter keyed by the int ParameterId, with a description.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KParameter : RealmObject
    {
        [PrimaryKey]
        public int ParameterId { get; set; }

        public string Description { get; set; }
    }
}
