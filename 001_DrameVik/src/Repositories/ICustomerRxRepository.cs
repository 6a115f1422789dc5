using System;
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Every query is keyed by a customer id. Charts, market charts and tables are separate lists,
    /// so a screen showing all three makes three calls.
    /// </summary>
    public interface ICustomerRxRepository
    {
        /// <summary>
        /// Metodo para obtener el grafico de RX
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<EventRxCharts> GetEventRxCharts(String CustomerId);

        /// <summary>
        /// Metodo para obtener el grafico de Mercados de RX
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<EventRxChartsMarkets> GetEventRxChartsMarkets(String CustomerId);

        /// <summary>
        /// Metodo para obtener la información de las tablas
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<EventRxTable> GetEventRxTables(String CustomerId);

        /// <summary>
        /// Metodo para obtener el catalogo de marketshare
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetMarketRxCatalog(String CustomerId);
    }
}
