/*
 * Reads per-customer prescription data from the Realm store and shapes it into lists for charts, a
 * market-share table and a market picker. Every method filters its Realm records by ExternalId2
 * against the given customer id and copies the matches into a list before shaping them. Null
 * numeric fields become 0 in the results. An unmatched customer yields an empty list. The methods
 * share no state beyond the _realm instance from the base repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public class RealmCustomerRxRepository : RealmBaseRepository, ICustomerRxRepository
    {

        public RealmCustomerRxRepository()
        {
        }


        /// <summary>
        /// Builds exactly three chart points from the single matching record with the highest
        /// Period.ToInt(). With equal periods, the first one in query order wins.
        /// </summary>
        public List<EventRxCharts> GetEventRxCharts(string CustomerId)
        {
            var lstToReturn = new List<EventRxCharts>();

            var customerRxMarketProducts = _realm.All<KCustomerRxMarketProduct>().Where(s => s.ExternalId2 == CustomerId).ToList();

            // This guard lets the following Take(1).SingleOrDefault() always find a record, so the
            // dereferences below never see null.
            if (customerRxMarketProducts.Count() < 1)
                return lstToReturn;

            var customerRxMarketProduct = customerRxMarketProducts.OrderByDescending(s => s.Period.ToInt()).Take(1).SingleOrDefault();

            // The labels add the trimester index to the period, so a Period of "X" yields "X-1",
            // "X-2" and "X-3". Each point pairs the market value with the product value for that
            // trimester.
            lstToReturn.Add(new EventRxCharts(customerRxMarketProduct.Period + "-1",
                                              customerRxMarketProduct.MarketDescription,
                                              !customerRxMarketProduct.MarketTrim1.HasValue ? 0 : customerRxMarketProduct.MarketTrim1.Value,
                                              !customerRxMarketProduct.ProductTrim1.HasValue ? 0 : customerRxMarketProduct.ProductTrim1.Value));

            lstToReturn.Add(new EventRxCharts(customerRxMarketProduct.Period + "-2",
                                              customerRxMarketProduct.MarketDescription,
                                              !customerRxMarketProduct.MarketTrim2.HasValue ? 0 : customerRxMarketProduct.MarketTrim2.Value,
                                              !customerRxMarketProduct.ProductTrim2.HasValue ? 0 : customerRxMarketProduct.ProductTrim2.Value));

            lstToReturn.Add(new EventRxCharts(customerRxMarketProduct.Period + "-3",
                                              customerRxMarketProduct.MarketDescription,
                                              customerRxMarketProduct.MarketTrim3.HasValue ? customerRxMarketProduct.MarketTrim3.Value : 0,
                                              customerRxMarketProduct.ProductTrim3.HasValue ? customerRxMarketProduct.ProductTrim3.Value : 0));

            return lstToReturn;
        }


        /// <summary>
        /// Yields one entry per matching total record. Nothing is grouped, so records that share a
        /// market description each appear.
        /// </summary>
        public List<EventRxChartsMarkets> GetEventRxChartsMarkets(string CustomerId)
        {
            var lstToReturn = new List<EventRxChartsMarkets>();

            var customerRxTotal = _realm.All<KCustomerRxTotal>().Where(s => s.ExternalId2 == CustomerId).ToList();

            foreach (var item in customerRxTotal)
            {
                lstToReturn.Add(new EventRxChartsMarkets(item.MarketDescription, !item.TotalMercado.HasValue ? 0 : item.TotalMercado.Value));
            }

            return lstToReturn;
        }


        public List<EventRxTable> GetEventRxTables(string CustomerId)
        {
            var lstToReturn = new List<EventRxTable>();

            // No ordering is applied, so these are the first five records in the order Realm
            // returns them.
            var customerRxMarketShares = _realm.All<KCustomerRxMarketShare>().Where(s => s.ExternalId2 == CustomerId).ToList().Take(5).ToList();

            foreach (var item in customerRxMarketShares)
            {
                lstToReturn.Add(new EventRxTable(item.ProductDescription,
                                item.MarketDescription,
                                !item.Ms.HasValue ? 0 : item.Ms.Value,
                                !item.Growth.HasValue ? 0 : item.Growth.Value,
                                !item.MarRxByProduct.HasValue ? 0 : item.MarRxByProduct.Value,
                                !item.Evolution.HasValue ? 0 : item.Evolution.Value));
            }

            return lstToReturn;
        }


        public List<UserCatalogInfo> GetMarketRxCatalog(string CustomerId)
        {
            var lstToReturn = new List<UserCatalogInfo>();

            // Reduces the records to distinct market descriptions, in order of first appearance.
            // For example, markets A, B, A become A, B.
            var localItens = _realm.All<KCustomerRxTotal>().Where(s => s.ExternalId2 == CustomerId).ToList().GroupBy(s => s.MarketDescription).Select(s => s.First().MarketDescription).ToList();



            foreach (var item in localItens)
            {
                // The description serves as both display text and code, so selecting an entry
                // returns the market description itself.
                lstToReturn.Add(new UserCatalogInfo { Description = item, Code = item });
            }

            return lstToReturn;
        }
    }
}
