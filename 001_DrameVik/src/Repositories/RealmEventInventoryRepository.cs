/*
 * Reads event-inventory lookup data from a Realm database through RealmBaseRepository: catalog
 * lists, inventory rules per customer type, and a per-product configuration check. Every catalog
 * getter fetches the same GetUserCatalogs("ESMX") set, keeps entries with one CatalogRole value
 * and orders them by SortOrder ascending. Four getters also narrow by the Extra field when given a
 * non-empty argument. The rule getters copy stored KInventoryRules rows into InventoryRulesModel
 * objects, and EventInventoryDictionary holds a fixed set of string key constants.
 */
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Holds no state of its own: catalogs come from GetUserCatalogs and rules from _realm, both in
    /// the base class, so every call queries again.
    /// </summary>
    public class RealmEventInventoryRepository : RealmBaseRepository, IEventInventoryRepository
    {
        public RealmEventInventoryRepository()
        {
        }
        #region Price Shown
        /// <summary>
        /// Each getter in this region calls GetUserCatalogs separately instead of sharing one
        /// result, and returns a new list, which is empty when no entry has the wanted role.
        /// </summary>
        public List<UserCatalogInfo> GetMatPopCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_matpop")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        public List<UserCatalogInfo> GetPriceShownCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            // The role literal contains a non-ASCII character, and string equality is ordinal, so
            // the stored CatalogRole must match it character for character.
            return res
                .Where(s => s.CatalogRole == "inventory_precioseñal")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        public List<UserCatalogInfo> GetPromoCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_promo")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        public List<UserCatalogInfo> GetPromoShownCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_promoseñal")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        public List<UserCatalogInfo> GetDisccountCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_descuento")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        /// <summary>
        /// A null or empty MatPop returns every inventory_catalogado entry. Otherwise only entries
        /// whose Extra equals MatPop are kept. For example, entries with Extra "A" and "B" and
        /// MatPop "A" give only the "A" entry, sorted by SortOrder.
        /// </summary>
        public List<UserCatalogInfo> GetCatCatalog(string MatPop)
        {
            // This initial empty list is always replaced by one of the two branches below.
            List<UserCatalogInfo> cat = new List<UserCatalogInfo>();

            if (!string.IsNullOrEmpty(MatPop))
            {
                // Extra is compared with ordinal, case-sensitive equality, so "a" does not match
                // "A", and an entry with a null Extra never matches a non-empty argument.
                cat = GetUserCatalogs("ESMX")
               .Where(s => s.CatalogRole == "inventory_catalogado" && s.Extra == MatPop)
               .OrderBy(d => d.SortOrder)
               .ToList();
            }
            else
            {
                cat = GetUserCatalogs("ESMX")
               .Where(s => s.CatalogRole == "inventory_catalogado")
               .OrderBy(d => d.SortOrder)
               .ToList();
            }

            return cat;
        }
        /// <summary>
        /// Same pattern as GetCatCatalog for the inventory_mayorista role: an empty PriceShow skips
        /// the Extra filter, and a non-empty one keeps exact matches only.
        /// </summary>
        public List<UserCatalogInfo> GetDealerCatalog(string PriceShow)
        {
            List<UserCatalogInfo> cat = new List<UserCatalogInfo>();
            if (!string.IsNullOrEmpty(PriceShow))
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_mayorista" && s.Extra == PriceShow)
              .OrderBy(d => d.SortOrder)
              .ToList();
            }
            else
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_mayorista")
              .OrderBy(d => d.SortOrder)
              .ToList();
            }

            return cat;
        }
        public List<UserCatalogInfo> GetLineCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_linea")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        public List<UserCatalogInfo> GetMarkCatalog()
        {
            var res = GetUserCatalogs("ESMX");


            return res
                .Where(s => s.CatalogRole == "inventory_marca")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }
        /// <summary>
        /// Same two-branch pattern for inventory_notas, filtering on Extra only when Promo is
        /// non-empty.
        /// </summary>
        public List<UserCatalogInfo> GetNotesCatalog(string Promo)
        {
            List<UserCatalogInfo> cat = new List<UserCatalogInfo>();

            if (!string.IsNullOrEmpty(Promo))
            {
                cat = GetUserCatalogs("ESMX")
               .Where(s => s.CatalogRole == "inventory_notas" && s.Extra == Promo)
               .OrderBy(d => d.SortOrder)
               .ToList();
            }
            else
            {
                cat = GetUserCatalogs("ESMX")
               .Where(s => s.CatalogRole == "inventory_notas")
               .OrderBy(d => d.SortOrder)
               .ToList();
            }

            return cat;
        }
        /// <summary>
        /// Same two-branch pattern for inventory_intentosabordaje, keyed by PromoShown.
        /// </summary>
        public List<UserCatalogInfo> GetApproachTrialCatalog(string PromoShown)
        {
            List<UserCatalogInfo> cat = new List<UserCatalogInfo>();
            if (!string.IsNullOrEmpty(PromoShown))
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_intentosabordaje" && s.Extra == PromoShown)
              .OrderBy(d => d.SortOrder)
              .ToList();
            }
            else
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_intentosabordaje")
              .OrderBy(d => d.SortOrder)
              .ToList();
            }

            return cat;
        }
        /// <summary>
        /// Same two-branch pattern for inventory_abordajeefectivo, keyed by the disccount argument.
        /// </summary>
        public List<UserCatalogInfo> GetApproachSuccessCatalog(string disccount)
        {
            List<UserCatalogInfo> cat = new List<UserCatalogInfo>();
            if (!string.IsNullOrEmpty(disccount))
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_abordajeefectivo" && s.Extra == disccount)
              .OrderBy(d => d.SortOrder)
              .ToList();
            }
            else
            {
                cat = GetUserCatalogs("ESMX")
              .Where(s => s.CatalogRole == "inventory_abordajeefectivo")
              .OrderBy(d => d.SortOrder)
              .ToList();
            }

            return cat;
        }

        #endregion

        /// <summary>
        /// Returns the visible rules for one customer type in ascending Sequence order. For
        /// example, rules with Sequence 1 (Visible true), 2 (Visible null) and 3 (Visible false)
        /// yield only rule 1.
        /// </summary>
        public List<InventoryRulesModel> GetInventoryRules(string CustomerType)
        {
            List<InventoryRulesModel> Sequence = new List<InventoryRulesModel>();
            // ToList runs the Realm query here, so the later filtering works on an in-memory list.
            var res = _realm.All<KInventoryRules>()
                .Where(s => s.CustomerType == CustomerType)
                .OrderBy(o => o.Sequence).ToList();

            // A null Visible counts as hidden, because HasValue must be true as well as Value.
            if (res.Count > 0)
                res = res.Where(s => s.Visible.HasValue && s.Visible.Value).ToList();

            // Only five fields are copied. Sequence and CustomerType are not carried over, so
            // callers get their order only from the list position.
            foreach (var rule in res)
            {

                Sequence.Add(new InventoryRulesModel
                {
                    FielName = rule.FielName,
                    Description = rule.Description,
                    Visible = rule.Visible,
                    Mandatory = rule.Mandatory,
                    LastValue = rule.LastValue,

                });
            }

            return Sequence;
        }

        /// <summary>
        /// Same query and mapping as GetInventoryRules, but it keeps rules whose LastValue is true
        /// instead of those that are visible. A rule can appear here while hidden, since Visible is
        /// not checked.
        /// </summary>
        public List<InventoryRulesModel> GetLastInventoryRules(string CustomerType)
        {
            List<InventoryRulesModel> Sequence = new List<InventoryRulesModel>();
            var res = _realm.All<KInventoryRules>()
                .Where(s => s.CustomerType == CustomerType)
                .OrderBy(o => o.Sequence).ToList();

            // A null LastValue is treated as false, so such rules are dropped.
            if (res.Count > 0)
                res = res.Where(s => s.LastValue.HasValue && s.LastValue.Value).ToList();

            foreach (var rule in res)
            {
                Sequence.Add(new InventoryRulesModel
                {
                    FielName = rule.FielName,
                    Description = rule.Description,
                    Visible = rule.Visible,
                    Mandatory = rule.Mandatory,
                    LastValue = rule.LastValue,
                });
            }

            return Sequence;
        }

        /// <summary>
        /// Returns true when at least one KEventInventoryCfg row has ProductId equal to the
        /// CustomerType argument and a non-null OptionalId, and false otherwise, including when no
        /// rows exist.
        /// </summary>
        public bool GetInventoryRulesMandatory(int CustomerType, string pspec)
        {
            List<InventoryRulesModel> Sequence = new List<InventoryRulesModel>();

            // Every stored configuration row is loaded before filtering, so the ProductId and
            // OptionalId test runs in memory over the whole table.
            var res = _realm.All<KEventInventoryCfg>().ToList();
            var optionalCed = res.Where(s => s.ProductId == CustomerType && s.OptionalId != null).ToList();

            if (optionalCed.Count > 0) return true;
            else return false;
        }
    }
    /// <summary>
    /// String constants used as keys. Changing a value changes the key itself, not just the member
    /// name.
    /// </summary>
    public class EventInventoryDictionary
    {
        public const string Inventory = "inventory";
        public const string InventoryStart = "inventory_start";
        public const string Price = "price";
        public const string OrderSos = "order_sos";
        public const string MatPop = "mat_pop";
        public const string TransferOrder = "transfer_order";
        public const string Notes = "notes";
        public const string PricePromo = "price_promo";
        public const string OrderDet = "order_det";
        public const string Sales = "sales";
        public const string PriceShown = "price_shown";
        public const string Promo = "promo";
        public const string PromoShown = "promo_shown";
        public const string Disccount = "disccount";
        public const string Catalogo = "catalogo";
        public const string Exhibit = "exhibit";
        public const string Dealer = "dealer";
        public const string Line = "line";
        public const string Mark = "mark";
        public const string ApproachTrial = "approach_trial";
        public const string ApproachSuccess = "approach_success";
        public const string InventoryLast = "inventory_last";
        public const string InventoryStock = "inventory_stock";
        public const string InventorySp = "inventory_sp";
        public const string PriceRetail = "price_retail";
        public const string CalculateDays = "calculate_days";
        public const string CalculateWeek = "calculate_week";
        public const string CalculateMonth = "calculate_month";
        public const string Devolution = "devolution";
        public const string Suggested = "suggested";
        /// <summary>
        /// Unlike the lower-case snake_case values above, Sku is upper-case and the calculate
        /// entries are capitalized. Code comparing these keys with ordinal equality must use the
        /// exact casing.
        /// </summary>
        public const string Sku = "SKU";
        public const string calculate1 = "Calculate1";
        public const string calculate2 = "Calculate2";
        public const string calculate3 = "Calculate3";
    }
}
