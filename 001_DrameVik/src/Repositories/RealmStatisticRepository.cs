/*
 * Reads statistic records from the Realm database held in the inherited _realm field and returns
 * them as plain model lists. Three methods load every stored entry of one type and copy it field
 * by field, passing coverage values through ToDecimalSafe. GetCustomerObjective instead builds one
 * row per visible customer type from the CRM configuration, pairing the session territory's
 * objective with a count of active territory assignments for customers of that type.
 */
using DrameVik.Models;
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Repositories
{
    public class RealmStatisticRepository : RealmBaseRepository, IStatisctisRepository
    {
        public RealmStatisticRepository()
        { }

        public List<StatiscticEntryModel> GetCoverageData()
        {
            // Loads all stored entries with no filter, so the result has one model per record, in
            // the order Realm returns them.
            var dbEntries = _realm.All<KStatiscticEventInfo>().ToList();
            var result = new List<StatiscticEntryModel>();
            foreach (var entry in dbEntries)
            {
                result.Add(new StatiscticEntryModel
                {
                    TerritoryId = entry.TerritoryId,
                    TerritoryDescription = entry.TerritoryDescription,
                    CycleDescription = entry.CycleDescription,
                    Coverage = entry.Coverage.ToDecimalSafe(),
                    CoverageCustom = entry.CoverageCustom.ToDecimalSafe(),
                    CoverageSystem = entry.CoverageSystem.ToDecimalSafe(),
                    EventCount = entry.EventCount,
                    EventCustom = entry.EventCustom,
                    EventNoCount = entry.EventNoCount,
                    EventSystem = entry.EventSystem,
                    Objective = entry.Objective,
                    CustomerType = entry.CustomerType
                });
            }
            return result;
        }

        /// <summary>
        /// Same copy pattern as GetCoverageData, but for per-route client coverage.
        /// </summary>
        public List<CoberturaClientes> GetCoberturaClienteData()
        {
            var dbEntries = _realm.All<KCoberturaClientes>().ToList();
            var result = new List<CoberturaClientes>();

            foreach (var entry in dbEntries)
            {
                result.Add(new CoberturaClientes
                {
                    TerritoryId = entry.TerritoryId,
                    Ruta = entry.Ruta,
                    Ciclo = entry.Ciclo,
                    CustomerType = entry.CustomerType,
                    NoClientes = entry.NoClientes,
                    NoClientesVistos = entry.NoClientesVistos,
                    Cobertura = entry.Cobertura.ToDecimalSafe()
                });
            }

            return result;
        }

        /// <summary>
        /// Same copy pattern, keyed by category instead of customer type.
        /// </summary>
        public List<CoberturaByCategoria> GetCoberturaByCategoriaData()
        {
            var dbEntries = _realm.All<KCoberturaByCategoria>().ToList();
            var result = new List<CoberturaByCategoria>();

            foreach (var entry in dbEntries)
            {
                result.Add(new CoberturaByCategoria
                {
                    TerritoryId = entry.TerritoryId,
                    Ruta = entry.Ruta,
                    Ciclo = entry.Ciclo,
                    Category = entry.Category,
                    NoClientes = entry.NoClientes,
                    NoClientesVistos = entry.NoClientesVistos,
                    Cobertura = entry.Cobertura.ToDecimalSafe()
                });
            }

            return result;
        }

        public List<StatiscticEntryModel> GetCustomerObjective()
        {
            // Only territory rows with status "ACTV" count; customers and objectives are loaded
            // unfiltered, so the later filters and join run in memory once per configured type.
            var territories = _realm.All<KCustomerTerritory>().Where(s => s.Status == "ACTV").ToList();
            var customers = _realm.All<KCustomer>().ToList();
            var objectives = _realm.All<KCustomerObjective>().ToList();
            var result = new List<StatiscticEntryModel>();
            foreach (var item in Global.Default.CrmConfigModel.Where(z => z.CrmSection=="CSTYPE" && z.Visible).ToList())
            {
                var objetivo = 0;
                // Take(1) keeps SingleOrDefault from throwing when several objectives match; with
                // none it gives null and objetivo stays 0.
                var objective = objectives.Where(s => s.CustomerType == item.CustomerType && s.TerritoryId == Global.Default.Sesion.TerritoryID).Take(1).SingleOrDefault();
                if (objective != null)
                {
                    objetivo = objective.Objective.GetValueOrDefault();
                }

                // Inner join on CustomerId: territory rows without a matching customer drop out,
                // and a customer with two active territory rows is counted twice. The query is
                // deferred until ToList below.
                var ctypeCountDb = from ct in territories
                                   join c in customers
                                   on ct.CustomerId equals c.CustomerId
                                   select new { ct, c };

                var totalCounter = ctypeCountDb.Where(a => a.c.CustomerType == item.CustomerType).Select(a => a.ct);

                var count = 0;
                // Any failure while running the join leaves count at 0 instead of aborting the
                // whole list; e.g. three active rows, two of type X, gives X a count of 2.
                try
                {
                    count = totalCounter.ToList().Count;
                }
                catch { }

                // A row is added for every visible type, even when both count and objective are 0.
                result.Add(new StatiscticEntryModel
                {
                    Objective = objetivo,
                    CustomerType = item.CustomerType,
                    Count = count,
                    CtypeDesc = item.Label
                });
            }

            return result;
        }
    }
}
