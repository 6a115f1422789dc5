/*
 * Defines one record of event inventory data that Realm stores: product, territory, audience and
 * sales-force identifiers, stock and price figures, display and promo text, and sync bookkeeping
 * fields. The class holds data only, with no logic, so every rule about its values comes from the
 * code that reads and writes it.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    /// <summary>
    /// As a RealmObject, its public auto-properties are persisted as columns, and once the object
    /// is managed by a Realm, changes must be made inside a write transaction.
    /// </summary>
    public class KEventInventory : RealmObject
    {
        /// <summary>
        /// Realm keeps primary key values unique, so adding a second object with an existing
        /// event_inventory_id fails unless the add is done in update mode.
        /// </summary>
        [PrimaryKey]
        public string event_inventory_id { get; set; }

        public int sales_force_id { get; set; }

        public int product_id { get; set; }

        public string audience_code { get; set; }

        public string event_id { get; set; }

        public int territory_id { get; set; }

        public DateTimeOffset modified_date_time { get; set; }

        public string customer_type { get; set; }

        /// <summary>
        /// Unlike the nullable quantities below, inventory cannot hold null and defaults to 0.
        /// </summary>
        public Double inventory { get; set; }

        public bool display { get; set; }

        public string sku { get; set; }

        /// <summary>
        /// Nullable doubles keep "no value" (null) distinct from an actual zero.
        /// </summary>
        public Double? inventory_start { get; set; }

        public Double? inventory_last { get; set; }

        public Double? inventory_stock { get; set; }

        public Double? inventory_sp { get; set; }

        public Double? price { get; set; }

        public Double? price_retail { get; set; }

        public Double? price_promo { get; set; }

        public Double? order_det { get; set; }

        public Double? order_sos { get; set; }

        public Double? sales { get; set; }

        public string mat_pop { get; set; }

        public string price_shown { get; set; }

        public string promo { get; set; }

        public string promo_shown { get; set; }

        public string disccount { get; set; }

        public Double? transfer_order { get; set; }

        public string catalogo { get; set; }

        public Double? exhibit { get; set; }

        public string dealer { get; set; }

        public string line { get; set; }

        public string mark { get; set; }

        public string notes { get; set; }

        public string approach_trial { get; set; }

        public string approach_success { get; set; }

        public bool should_sync { get; set; }

        /// <summary>
        /// These timestamps are nullable, so they stay null until something assigns them.
        /// </summary>
        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }
    }
}
