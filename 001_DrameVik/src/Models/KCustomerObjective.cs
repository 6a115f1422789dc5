/*
 * A per-territory, per-customer-type number stored in Realm. There is no primary key, so Realm
 * accepts several records with the same pair.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerObjective : RealmObject
    {
        public int TerritoryId { get; set; }
        public string CustomerType { get; set; }
        public int? Objective { get; set; }
    }
}
