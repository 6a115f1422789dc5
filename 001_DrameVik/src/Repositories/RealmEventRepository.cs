/*
 * Reads customers and events from the Realm database through the inherited _realm handle and turns
 * them into view data: a catalog of customers who have events in the session's current cycle, and
 * per-customer-type counts of finished and pending events for a home screen. Both methods load the
 * whole customer and event sets into memory and filter them with LINQ. The cycle dates and
 * name-order setting come from Default.Sesion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using static DrameVik.Global;
 
namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        public RealmEventRepository()
        {
        }

        /// <summary>
        /// An empty CustomerType skips the type filter, so customers of every type are returned.
        /// </summary>
        public List<UserCatalogInfo> GetCustomersOfCurrentCycle(string CustomerType = "")
        {
            EventSearchModel search = new EventSearchModel { CustomerType = CustomerType };
     
            List<UserCatalogInfo> CustomerList = new List<UserCatalogInfo>();

            List<KCustomer> CustomerResults = _realm.All<KCustomer>().ToList();
            List<KEvent> EventResults = _realm.All<KEvent>().ToList();

            // The window comes from the session. If either bound is null, no date filter is
            // applied and every event counts.
            search.StartDate = Default.Sesion.CycleStartDate;
            search.EndDate = Default.Sesion.CycleEndDate;
            var CustomerNameType = Default.Sesion.CustomerNameType;
           
            if (!string.IsNullOrEmpty(search.CustomerType))
            {
                CustomerResults = CustomerResults.Where(c => c.CustomerType == search.CustomerType).ToList();
            }

 

            if (search.StartDate.HasValue && search.EndDate.HasValue)
            {
                // Both bounds are inclusive.
                EventResults = EventResults.Where(e => e.RegisterDatetime >= search.StartDate && e.RegisterDatetime <= search.EndDate).ToList();
            }

            // Keeps the latest event per customer. Only the customer ids are used afterwards, so
            // this yields the set of customers with at least one event in the window.
            EventResults = EventResults.GroupBy(e => e.CustomerId).Select(g => g.OrderByDescending(e => e.RegisterDatetime).FirstOrDefault()).ToList();
            search.CustomerIdAux = EventResults.Select(e => e.CustomerId).ToArray();
       
            foreach (var item in CustomerResults.Where(c => search.CustomerIdAux.Contains(c.CustomerId)).ToList())
            {
                UserCatalogInfo Customer = new UserCatalogInfo();
                Customer.Code = item.CustomerId;

                // Only NPRE and DCTR use the session's name-order setting. Any other type,
                // including an empty type, takes the default form in the else branch.
                if (search.CustomerType == "NPRE" || search.CustomerType =="DCTR")
                {
                    switch (CustomerNameType)
                    {
                        case 0:
                            Customer.Description = item.Name1 + " " + item.Name3.ToSafeString();
                            break;
                        case 1:
                            // Example: with Name1 "Ana" and Name3 "Ruiz", this gives "Ruiz Ana".
                            Customer.Description = item.Name3.ToSafeString() + " " + item.Name1;
                            break;
                        case 2:
                            Customer.Description = item.Name1 + " " + item.Name2.ToSafeString() + " " + item.Name3.ToSafeString() + " " + item.Name4.ToSafeString();
                            break;
                        case 3:
                            Customer.Description = item.Name3.ToSafeString() + " " + item.Name4.ToSafeString() + "," + item.Name1.ToSafeString() + " " + item.Name2.ToSafeString();
                            break;
                        default:
                            // With no Name2, the result is Name1 and Name3 only. Otherwise all
                            // four parts are joined with spaces.
                            Customer.Description = string.IsNullOrEmpty(item.Name2) ? item.Name1 + " "  +
                                item.Name3 : item.Name1 + " " + item.Name2 + " " + item.Name3 + " " + item.Name4;
                            break;
                    }
                }
                else
                {
                    Customer.Description = string.IsNullOrEmpty(item.Name2) ? item.Name1 + " " +
                              item.Name3 : item.Name1 + " " + item.Name2 + " " + item.Name3 + " " + item.Name4;
                }

                CustomerList.Add(Customer);
            }

            return CustomerList;


        }

        /// <summary>
        /// Both dates must have values, because .Value throws InvalidOperationException on null.
        /// The end is widened to 23:59:59 on its day, while startDate is used exactly as given.
        /// </summary>
        public List<HomeEventModel> GetHomeEvents(DateTime? startDate, DateTime? endDate)
        {
            var EventStatistics = new List<HomeEventModel>();
            // Only these five types are counted. Events of customers with any other type are left
            // out of the result.
            EventStatistics.Add(new HomeEventModel { CustomerType = "DCTR", Name = "Médicos", Done = 0, Pend = 0,Color="#2071C1",Image="dctr.png" });
            EventStatistics.Add(new HomeEventModel { CustomerType = "PHAR", Name = "Farmacia", Done = 0, Pend = 0, Color = "#51B052" ,Image="phar.png" });
            EventStatistics.Add(new HomeEventModel { CustomerType = "INST", Name = "Hospital", Done = 0, Pend = 0, Color = "#F8C045",Image="inst.png" });
            EventStatistics.Add(new HomeEventModel { CustomerType = "NPRE", Name = "Contacto", Done = 0, Pend = 0, Color = "#7030A0",Image="npre.png" });
            EventStatistics.Add(new HomeEventModel { CustomerType = "DIST", Name = "m/d", Done = 0, Pend = 0, Color = "#EB4ECB",Image="dist.png" });

            List<KEvent> EventResults = _realm.All<KEvent>().ToList();
            List<KCustomer> CustomerResults = _realm.All<KCustomer>().ToList();
           
            var startDateRange = startDate.Value;
            var endDateRange = endDate.Value.Date.Add(new TimeSpan(23, 59, 59));

            // The inner join drops events whose CustomerId matches no customer.
            var searchData = (from e in EventResults 
                      join c in CustomerResults on e.CustomerId equals c.CustomerId 
                      select new {
                         CustomerType = c.CustomerType,
                         Status = e.Status,
                         PivotDateTime = ((e.Status == "PEND" && e.ReprogramDate > new DateTimeOffset(new DateTime(1900,01,02)))  ? e.ReprogramDate : e.Status == "PEND"? e.PlannedDate: e.RegisterDatetime).ToSafeDateTime2()
                      }).Where(s=> s.PivotDateTime >=startDateRange && s.PivotDateTime <= endDateRange)
                        .Select(s=> new { CustomerType= s.CustomerType,Status=s.Status,PivotDateTime=s.PivotDateTime}).ToList();
            

            foreach (var item in EventStatistics)
            {
                // Each type scans searchData once per status, so the work grows with types times
                // events.
                int pend = searchData.Where(s => s.CustomerType == item.CustomerType && s.Status == "PEND").Count();
                int done = searchData.Where(s => s.CustomerType == item.CustomerType && s.Status == "DONE").Count();
                int nvis = searchData.Where(s => s.CustomerType == item.CustomerType && s.Status == "NVIS").Count();
                int prog = searchData.Where(s => s.CustomerType == item.CustomerType && s.Status == "PROG").Count();

                // Done merges DONE and NVIS, and Pend merges PEND and PROG. Other statuses are
                // ignored. Example: 3 DONE, 1 NVIS and 2 PROG give Done 4 and Pend 2.
                item.Done = done + nvis;
                item.Pend = pend + prog;
            }

            return EventStatistics;
        }





    }
}
