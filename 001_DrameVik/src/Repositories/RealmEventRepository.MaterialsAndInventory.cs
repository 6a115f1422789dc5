/*
 * Builds view models for event screens from the local Realm database. GetMaterialList takes active
 * material products, joins them to product alignment rows for the given customer type and orders
 * them by alignment sequence. GetEventInventoryConfiguration finds the customer's territory record
 * and takes the active inventory configuration rows for the sales force and that territory's
 * promotion specialty. It pairs each row with its inventory product, and when the event already
 * has saved inventory for a product it overlays those values. GetEventInfoForVap returns a default
 * model. Every query reads through the _realm field of the partial class.
 */
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {

        /// <summary>
        /// Each result carries only product id and name, and the list is empty when no alignment
        /// row has the given customer type.
        /// </summary>
        public List<EventMaterialModel> GetMaterialList(int SalesForceId, string CustomerType)
        {


            var material = new List<EventMaterialModel>();


            var productsAll = _realm.All<KProduct>().Where(s => s.Status == "ACTV" && s.ProductType == "MATE").ToList();

            var productAlingment = new List<KProductAlignment>();
            // A rule value of zero loads every alignment row, and any other value loads only the
            // rows whose CustomerType equals the argument.
            if (GetSystemRuleById("09c352c7-b270-4198-82af-3129fc6b3ee4", false, CustomerType, null).Value == 0)
            {
                productAlingment = _realm.All<KProductAlignment>().ToList();
            }
            else
            {
                productAlingment = _realm.All<KProductAlignment>().Where(s => s.CustomerType == CustomerType).ToList();
            }

            // This is an inner join on ProductId, so products with no alignment row are dropped
            // and a product with two matching rows appears twice. With alignment sequences 3 and
            // 1, the product at sequence 1 comes first.
            var items = productsAll.Join(productAlingment, p => p.ProductId, pa => pa.ProductId, (p, pa) => new { p, pa })
                    .Where(x => x.pa.CustomerType == CustomerType)
                    .OrderBy(t => t.pa.Sequence)
                    .Select(t => t.p);

            foreach (var product in items)
            {
                material.Add(new EventMaterialModel()
                {
                    ProductId = product.ProductId,
                    ProductName = product.ProductName
                });
            }

            return material;
        }

        public List<EventInventoryModel> GetEventInventoryConfiguration(int TerritoryId, int SalesForceId, string CustomerId, string EventId)
        {
            var list = new List<EventInventoryModel>();
            // SingleOrDefault throws if two territory rows match, and with no match the method
            // skips to returning an empty list.
            var customerTerritory = _realm.All<KCustomerTerritory>().Where(s => s.TerritoryId == TerritoryId && s.CustomerId == CustomerId).SingleOrDefault();

            if (customerTerritory != null)
            {
                // The territory's PromotionSpecialty is matched against the configuration's
                // AudienceCode.
                var eventInventoryList = _realm.All<KEventInventoryCfg>().Where(e => e.Status == "ACTV" && e.SalesForceId == SalesForceId && e.AudienceCode == customerTerritory.PromotionSpecialty).ToList();

                string CustomerType = "";

                // This is null when no customer row matches, and that null is copied into every
                // returned model.
                CustomerType = _realm.All<KCustomer>().Where(c => c.CustomerId == CustomerId).SingleOrDefault()?.CustomerType;

                var productInventory = _realm.All<KProduct>().Where(p => p.ProductType == "INVE").ToList();

                // For each configuration row this takes the matching inventory products sorted by
                // ProductCode. DefaultIfEmpty yields a null for rows with no product, and the
                // Where removes it, so configuration order is kept and unmatched rows vanish. The
                // query is lazy and runs during the foreach.
                var items = eventInventoryList.SelectMany(ev => productInventory.Where(s => s.ProductId == ev.ProductId).DefaultIfEmpty().OrderBy(p => p?.ProductCode), (ev, p) => new { ev, p }).Where(x => x.p != null);

                var eventInventory = _realm.All<KEventInventory>().Where(s => s.event_id == EventId).ToList();

                if (items != null)
                {
                    foreach (var item in items)
                    {
                        // These defaults come from the product and configuration, and Price
                        // becomes 0 when PricePerUnit is null.
                        var productSelected = new EventInventoryModel()
                        {
                            ProductDescription = item.p.ProductCode,
                            ProductId = item.p.ProductId,
                            Sequence = item.ev.Sequence,
                            SalesForceId = SalesForceId,
                            CustomerType = CustomerType,
                            Price = item.p.PricePerUnit ?? 0,
                            Sku = item.p.ExternalId1
                        };


                        if (eventInventory != null && eventInventory.Count > 0)
                        {
                            // SingleOrDefault throws if the event holds two inventory rows for the
                            // same product.
                            var evinv = eventInventory.Where(s => s.product_id == item.p.ProductId).SingleOrDefault();
                            // Saved event values replace the defaults, including Sku and Price.
                            if (evinv != null)
                            {
                                productSelected.ID = evinv.event_inventory_id;
                                productSelected.Inventory = evinv.inventory;
                                productSelected.Display = evinv.display;
                                productSelected.Sku = evinv.sku;
                                productSelected.InventoryStart = evinv.inventory_start;
                                productSelected.InventoryLast = evinv.inventory_last;
                                productSelected.InventoryStock = evinv.inventory_stock;
                                productSelected.InventorySp = evinv.inventory_sp;
                                productSelected.Price = evinv.price;
                                productSelected.PriceRetail = evinv.price_retail;
                                productSelected.PricePromo = evinv.price_promo;
                                productSelected.OrderDet = evinv.order_det;
                                productSelected.OrderSos = evinv.order_sos;
                                productSelected.Sales = evinv.sales;
                                productSelected.MatPop = evinv.mat_pop;
                                productSelected.PriceShown = evinv.price_shown;
                                productSelected.Promo = evinv.promo;
                                productSelected.PromoShown = evinv.promo_shown;
                                productSelected.Disccount = evinv.disccount;
                                productSelected.TransferOrder = evinv.transfer_order;
                                productSelected.Catalog = evinv.catalogo;
                                productSelected.Exhibit = evinv.exhibit;
                                productSelected.Dealer = evinv.dealer;
                                productSelected.Line = evinv.line;
                                productSelected.Mark = evinv.mark;
                                productSelected.Notes = evinv.notes;
                                productSelected.ApproachTrial = evinv.approach_trial;
                                productSelected.ApproachSuccess = evinv.approach_success;
                            }
                        }

                        list.Add(productSelected);
                    }
                }
            }
            return list;
        }

        public EventModel GetEventInfoForVap(string CustomerId, int TerritoryId)
        {
            // Both arguments are ignored and a new EventModel with default values is returned.
            return new EventModel();
        }
    }  
}
