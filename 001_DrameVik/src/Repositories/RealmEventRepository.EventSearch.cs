/*
 * Builds the event list for the session territory's event search from local Realm data.
 * GetEventList narrows events by status and advanced flags, and narrows customers and
 * customer-territory rows separately. It then joins events to customers, cuts them to a date
 * window, and joins the result with the territory rows. Each surviving pair is completed with its
 * call address, geography areas, type-specific record, catalog descriptions, active to-dos and
 * open check-ins, giving one EventModel. The models are then filtered by address criteria and
 * name, sorted, and returned; any exception makes the method return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        /// <summary>
        /// filter is always read. advanced may be null, and then the date window comes from
        /// filter.StartSearchDate and EndSearchDate, which must hold values or the call returns
        /// null. threading chooses between the repository's Realm and a new instance opened from
        /// config.
        /// </summary>
        public List<EventModel> GetEventList(EventModel filter, EventSearchSortEnum sort = EventSearchSortEnum.PlanDate, EventSearchAdvancedModel advanced = null, bool threading = false)
        {
            // Data collects one model per pairing of an event with a matching territory row. The
            // filters after the loop replace it with new lists.
            List<EventModel> Data = new List<EventModel>();

            // The sort direction for every sort option below comes from the filter.
            var IsDesc = filter.Desc;

            // Realm instances are bound to the thread that opened them. A background caller
            // therefore gets its own instance from config instead of the repository's shared one.
            Realm nrealm = (!threading ? this._realm : Realm.GetInstance(this.config));

            // The whole search runs inside this try, so a failure at any step returns null from
            // the catch at the end.
            try
            {
                // Both bounds stay null when there is no session or no cycle start date.
                DateTime? ReportStartDate = null;
                DateTime? ReportEndDate = null;

                // Only the cycle start is checked. The end date is copied as it is and may still
                // be null.
                if (Global.Default.Sesion != null && Global.Default.Sesion.CycleStartDate != null)
                {
                    ReportStartDate = Global.Default.Sesion.CycleStartDate;
                    ReportEndDate = Global.Default.Sesion.CycleEndDate;
                }

                // The query stays lazy in Realm until it is listed further down, so the status and
                // flag filters below only add predicates to it.
                IQueryable<KEvent> _qevent = nrealm.All<KEvent>();

                // Statuses other than Pend and Done add no status filter. Done also includes
                // not-visited (NVIS) events.
                switch(filter.EventSearchStatus)
                {
                    case EventSearchStatus.Pend:
                        _qevent = _qevent.Where(q => q.Status == "PEND");
                        break;
                    case EventSearchStatus.Done:
                        _qevent = _qevent.Where(q => q.Status == "DONE" || q.Status == "NVIS");
                        break;
                }

                // Each advanced flag narrows the query further with AND. Two different status
                // flags at once, such as NonVisited and ProgressEvent, therefore match nothing.
                if (advanced != null)
                {
                    // A flag that is null or false adds nothing; only a true value narrows the
                    // query. The same holds for every advanced flag below.
                    if (advanced.NonVisited.HasValue)
                    {
                        if (advanced.NonVisited.Value)
                        {
                            _qevent = _qevent.Where(q => q.Status == "NVIS");
                        }
                    }

                    if (advanced.ProgressEvent.HasValue)
                    {
                        if (advanced.ProgressEvent.Value)
                        {
                            _qevent = _qevent.Where(q => q.Status == "PROG");
                        }
                    }

                    if (advanced.EventClosed.HasValue)
                    {
                        if (advanced.EventClosed.Value)
                        {
                            _qevent = _qevent.Where(q => q.Status == "CLSD");
                        }
                    }

                    // The type flags test EventType and combine by AND with the status filters.
                    // For example, Done plus ExpressEvent keeps only EXPR events whose status is
                    // DONE or NVIS.
                    if (advanced.ExpressEvent.HasValue)
                    {
                        if (advanced.ExpressEvent.Value)
                        {
                            _qevent = _qevent.Where(q => q.EventType == "EXPR");
                        }
                    }

                    if (advanced.VapEvent.HasValue)
                    {
                        if (advanced.VapEvent.Value)
                        {
                            _qevent = _qevent.Where(q => q.EventType == "VAP");
                        }
                    }

                    if (advanced.VpEvent.HasValue)
                    {
                        if (advanced.VpEvent.Value)
                        {
                            _qevent = _qevent.Where(q => q.EventType == "VP");
                        }
                    }

                    if (advanced.VirtualEvent.HasValue)
                    {
                        if (advanced.VirtualEvent.Value)
                        {
                            // Virtual also covers VAP events that were registered virtually.
                            _qevent = _qevent.Where(q => q.EventType == "VIRT" || ((q.EventType == "VAP" && q.EventRegisterType == "VIRT")));
                        }
                    }

                    // Both alternatives require status VFNS. For VAP events the register type must
                    // also be VIRT.
                    if (advanced.VirtualFinishedEvent.HasValue)
                    {
                        if (advanced.VirtualFinishedEvent.Value)
                        {
                            _qevent = _qevent.Where(q => ((q.EventType == "VIRT" && q.Status == "VFNS") || ((q.EventType == "VAP" && q.EventRegisterType == "VIRT" && q.Status == "VFNS"))));
                        }
                    }
                }

                // Stays null when neither customer type nor customer ID is given, and then all
                // customers are read.
                Expression<Func<KCustomer, bool>> _qWhereCustomer = null;

                if (!string.IsNullOrEmpty(filter.CustomerType))
                {
                    // The expression captures filter, so the type is read when the customer query
                    // runs, not here.
                    _qWhereCustomer = q => q.CustomerType == filter.CustomerType;
                }

                // A customer ID replaces the customer-type predicate rather than adding to it.
                // When both are set, only CustomerID is applied.
                if (!string.IsNullOrEmpty(filter.CustomerID))
                {
                    _qWhereCustomer = q => q.CustomerId == filter.CustomerID;
                }

                // The target, call goal, marketing and category filters run inside the Realm query
                // on territory rows. Each compares one field with the Code of the chosen catalog
                // entry.
                var _qCustTerritory = nrealm.All<KCustomerTerritory>();

                if (advanced != null && advanced.Target != null)
                    _qCustTerritory = _qCustTerritory.Where(s => s.PromotionSpecialty == advanced.Target.Code);

                if (advanced != null && advanced.CallGoal != null)
                {
                    // The code is converted to an int before the query, so the predicate compares
                    // the field against a captured int only.
                    int tempInt = advanced.CallGoal.Code.ToInt();
                    _qCustTerritory = _qCustTerritory.Where(s => s.CallGoal == tempInt);
                }

                if (advanced != null && advanced.Marketing != null)
                    _qCustTerritory = _qCustTerritory.Where(s => s.MarketingValue == advanced.Marketing.Code);

                if (advanced != null && advanced.Category != null)
                    _qCustTerritory = _qCustTerritory.Where(s => s.CurrentCategory == advanced.Category.Code);

                // The list is materialized here so that method-group predicates like IsFlagMatch
                // and the Rx and list filters below run in memory.
                List<KCustomerTerritory> _lcustterr = _qCustTerritory.ToList();

                if (advanced != null && !string.IsNullOrEmpty(advanced.Flags))
                {
                    // Flags must match the stored text exactly, with no trimming or case folding.
                    _lcustterr = _lcustterr.Where(e => e.Flags == advanced.Flags).ToList();
                }

                List<KCustomer> _lcust = new List<KCustomer>();

                // The customer query is narrowed first by the type or ID predicate, then by
                // Specialty, before it is listed.
                IQueryable<KCustomer> _qcust;

                if (_qWhereCustomer != null)
                    _qcust = nrealm.All<KCustomer>().Where(_qWhereCustomer);
                else
                    _qcust = nrealm.All<KCustomer>();                

                // Specialty narrows the query here and Specialties narrows the list later, so with
                // both set a customer must satisfy both.
                if (advanced != null && advanced.Specialty != null)
                    _qcust = _qcust.Where(s => s.Specialty1 == advanced.Specialty.Code);

                // The Rx filter is applied only when no name filter is given. With a name filter,
                // Rx is ignored.
                if (string.IsNullOrEmpty(filter.NameFilter))
                {
                    if (advanced != null && advanced.Rx != null)
                    {
                        // Code "1" keeps rows whose CustomerRx is true. Any other code keeps rows
                        // where it is false or null.
                        if (advanced.Rx.Code == "1")
                        {
                            _lcustterr = _lcustterr.Where(e => (e.CustomerRx == true)).ToList();
                        }
                        else
                        {
                            _lcustterr = _lcustterr.Where(s => s.CustomerRx == false || s.CustomerRx == null).ToList();
                        }
                    }

                    // Without a name filter, every customer that passed the query is kept.
                    _lcust = _qcust.ToList();
                }
                else
                {
                    // Name matching runs in memory over two strings. One is Name1 Name2 Name3 and
                    // the other is Name1 Name3, so either word order can match.
                    _lcust = _qcust.ToList()
                        .Select(s => new
                        {
                            s,
                            Name = s.Name1 + " " + s.Name2.ToSafeString() + " " + s.Name3.ToSafeString(),
                            NameInv = (s.Name1 + " " + s.Name3.ToSafeString())
                        }).Where(n => n.Name.KpRemoveAccents().Contains(filter.NameFilter.KpRemoveAccents(), StringComparison.OrdinalIgnoreCase) || n.NameInv.KpRemoveAccents().Contains(filter.NameFilter.KpRemoveAccents(), StringComparison.OrdinalIgnoreCase)).Select(s => s.s).ToList();
                }


                if (advanced != null)
                {
                    // Each list filter runs only when its list has entries, and keeps rows whose
                    // field is one of the entries. For example, Targets A and B keeps territory
                    // rows whose PromotionSpecialty is A or B.
                    if (advanced.Specialties != null && advanced.Specialties.Count > 0)
                    {
                        _lcust = _lcust.Where(e => advanced.Specialties.Contains(e.Specialty1)).ToList();
                    }

                    if (advanced.Targets != null && advanced.Targets.Count > 0)
                    {
                        _lcustterr = _lcustterr.Where(e => advanced.Targets.Contains(e.PromotionSpecialty)).ToList();
                    }

                    if (advanced.CallGoals != null && advanced.CallGoals.Count > 0)
                    {
                        // CallGoals is matched against the integer call goal of each territory
                        // row.
                        _lcustterr = _lcustterr.Where(e => advanced.CallGoals.Contains(e.CallGoal)).ToList();
                    }

                    if (advanced.Marketings != null && advanced.Marketings.Count > 0)
                    {
                        _lcustterr = _lcustterr.Where(e => advanced.Marketings.Contains(e.MarketingValue)).ToList();
                    }

                    if (advanced.Categories != null && advanced.Categories.Count > 0)
                    {
                        _lcustterr = _lcustterr.Where(e => advanced.Categories.Contains(e.CurrentCategory)).ToList();
                    }
                }

                // These queries stay lazy and are run again for each row in the loop below.
                IQueryable<KAddress> _qaddr = nrealm.All<KAddress>();

                IQueryable<KPharmacy> _qpharm = nrealm.All<KPharmacy>();

                IQueryable<KInstitution> _qinst = nrealm.All<KInstitution>();

                IQueryable<KDistributor> _qdist = nrealm.All<KDistributor>();

                IQueryable<KGeographyArea> _qgeo = nrealm.All<KGeographyArea>();

                IQueryable<KEvent> _qevent2;

                if (_qevent != null)
                    _qevent2 = _qevent;
                else
                    _qevent2 = nrealm.All<KEvent>();

                // Events are listed here from the filtered query, with or without the contact
                // filter.
                List<KEvent> _levent2;

                // A contact code of "NO", in any case, also matches events with no contact
                // recorded.
                if (advanced != null && advanced.ContactEvent != null)
                {
                    // The comparison with "NO" goes through ToUpper, so "no" and "No" also match
                    // events with a null contact. A null Code throws here, and the catch returns
                    // null.
                    if (advanced.ContactEvent.Code.ToUpper() != "NO")
                        _levent2 = _qevent2.Where(e => e.EventContact == advanced.ContactEvent.Code).ToList();
                    else
                        _levent2 = _qevent2.Where(w => w.EventContact == advanced.ContactEvent.Code || w.EventContact == null).ToList();
                }
                else
                {
                    _levent2 = _qevent2.ToList();
                }

                // d1 and d2 are used only when no advanced date filter applies.
                var d1 = default(DateTime);
                var d2 = default(DateTime);

                // Inner join on CustomerId, so events whose customer was filtered out above are
                // dropped. PlanDate uses ReprogramDate only for PEND events with a reprogram date
                // after 1900-01-02; other PEND events use PlannedDate and every other status uses
                // RegisterDatetime. Events with TimeZoneHour set go through the UTC conversion.
                // Example: a PEND event reprogrammed to 1900-01-01 keeps its PlannedDate.
                var _lEvent = _levent2.Join(_lcust,
                        s => s.CustomerId,
                        c => c.CustomerId,
                        (s, c) => new
                        {
                            s,
                            c
                        })
                    .Where(a => a.s.TerritoryId == Global.Default.Sesion.TerritoryID)
                    .Select(a => new
                {
                    a.s,
                    PlanDate = (!a.s.TimeZoneHour.HasValue ? (a.s.Status == "PEND" && a.s.ReprogramDate > new DateTimeOffset(new DateTime(1900, 1, 2)) ? (a.s.ReprogramDate).ToSafeDateTime2() : (a.s.Status == "PEND" ? (a.s.PlannedDate).ToSafeDateTime2() : (a.s.RegisterDatetime).ToSafeDateTime2())) : (a.s.Status == "PEND" && a.s.ReprogramDate > new DateTimeOffset(new DateTime(1900, 1, 2)) ? a.s.ReprogramDate : (a.s.Status == "PEND" ? a.s.PlannedDate : a.s.RegisterDatetime)).ToSafeDateTimeFromUtc()),
                    PlannedDate = (a.s.Status == "PEND" && a.s.ReprogramDate > new DateTimeOffset(new DateTime(1900, 1, 2)) ? a.s.ReprogramDate : a.s.PlannedDate),
                    RegisterDate = (a.s.Status == "DONE" ? (a.s.RegisterDatetime) : new DateTimeOffset(new DateTime(1900, 1, 2)))
                });

                // _lEvent is a lazy query over joined pairs, restricted to events of the session
                // territory, and each date branch below evaluates it again. RegisterDate is the
                // real register time only for DONE events and 1900-01-02 for all others, so the
                // register filter keeps only DONE events unless its range reaches that date.
                List<KEvent> _leventData = new List<KEvent>();

                // When advanced is given with DateFilterNa false but neither DateFilterPlan nor
                // DateFilterReg set, _leventData stays empty and no events are returned.
                if (advanced != null && !advanced.DateFilterNa)
                {
                    if (advanced.DateFilterPlan)
                    {
                        // The plan range ends at midnight after EndDate and is inclusive (<=).
                        // Example: EndDate 10 Mar gives ltd2 = 11 Mar 00:00. Both ends are
                        // narrowed to the cycle. When there is no cycle start, _d11 is null and
                        // the lifted comparison is false, so the start is left as given.
                        DateTimeOffset ltd1 = (advanced.StartDate.Value.Date).ToTimeOffset();
                        // StartDate and EndDate must have values here; a missing one throws and
                        // the call returns null.
                        DateTimeOffset ltd2 = (advanced.EndDate.Value.Date.AddDays(1)).ToTimeOffset();
                        DateTimeOffset? _d11 = ReportStartDate.ToTimeOffset();
                        // The cycle end also gets a day added, so it caps ltd2 on the same basis.
                        // For example, a cycle end of 31 Mar gives 1 Apr 00:00.
                        DateTimeOffset? _d22 = ReportEndDate.HasValue ? (ReportEndDate.Value.Date.AddDays(1)).ToTimeOffset() : (DateTimeOffset?)null;

                        if (ltd1 < _d11)
                            ltd1 = _d11.Value;

                        // As with the start, the end is left as given when there is no cycle end.
                        if (ltd2 > _d22)
                            ltd2 = _d22.Value;


                        // Both bounds are inclusive, so an event whose PlanDate falls exactly on
                        // ltd2, midnight of the next day, is still kept.
                        _leventData = _lEvent.Where(s => (s.PlanDate >= ltd1 && s.PlanDate <= ltd2)).Select(s => s.s).ToList();
                    }
                    else if (advanced.DateFilterReg)
                    {
                        // The bounds are built and narrowed to the cycle exactly as in the plan
                        // filter.
                        DateTimeOffset ltd11 = (advanced.StartDate.Value.Date).ToTimeOffset();
                        DateTimeOffset ltd22 = (advanced.EndDate.Value.Date.AddDays(1)).ToTimeOffset();
                        DateTimeOffset? _d11 = ReportStartDate.ToTimeOffset();
                        DateTimeOffset? _d22 = ReportEndDate.HasValue ? (ReportEndDate.Value.Date.AddDays(1)).ToTimeOffset() : (DateTimeOffset?)null;

                        if (ltd11 < _d11)
                            ltd11 = _d11.Value;

                        if (ltd22 > _d22)
                            ltd22 = _d22.Value;

                        // Unlike the plan filter, the upper bound here is exclusive (<).
                        _leventData = _lEvent.Where(s => (s.RegisterDate >= ltd11 && s.RegisterDate < ltd22)).Select(s => s.s).ToList();
                    }
                }                
                else
                {
                    // Example: EndSearchDate 10 Mar 00:00 becomes 10 Mar 23:59:59. The end is
                    // capped at ReportEndDate itself, not at the day after it.
                    d1 = filter.StartSearchDate.Value;
                    // StartSearchDate and EndSearchDate must have values in this branch, or the
                    // call returns null.
                    d2 = filter.EndSearchDate.Value.Add(new TimeSpan(23, 59, 59));

                    // With no cycle start the lifted comparison is false, and the given start
                    // stays.
                    if (filter.StartSearchDate < ReportStartDate)
                        d1 = ReportStartDate.Value;

                    // Example: with ReportEndDate at 31 Mar 00:00, an event planned for 31 Mar
                    // 10:00 falls outside the window.
                    if (d2 > ReportEndDate)
                        d2 = ReportEndDate.Value;

                    // PlanDate is the same derived date as in the plan filter, and both ends are
                    // inclusive.
                    _leventData = _lEvent.Where(s => (s.PlanDate >= d1 && s.PlanDate <= d2)).Select(s => s.s).ToList();
                }

                // Territory rows are paired with the customers that passed the customer filters. A
                // customer without a territory row drops out here.
                var _lCustTerr = _lcustterr.Join(
                  _lcust,
                  ct => ct.CustomerId,
                  c => c.CustomerId,
                  (ct, c) => new
                  {
                      ct,
                      c
                  });

                // An event survives only if its customer has a territory row that passed the
                // territory filters. It appears once per matching territory row.
                var _lTerr = _leventData.Join(_lCustTerr,
                        ev => ev.CustomerId,
                        c => c.ct.CustomerId,
                        (ev, c) => new
                        {
                            ev,
                            c = c.c,
                            ct = c.ct
                        });


                // Holds user catalog entries with their descriptions, used below to name customer
                // types and classes.
                var _listCatalog = new List<UserCatalogInfo>();

                // Only active catalog entries with an ESMX description take part. An entry lacking
                // that description is dropped by the join.
                var _lcatu = nrealm.All<KUserCatalog>().Where(s => s.Status == "ACTV").ToList();
                // Only ESMX descriptions are read, so every description shown in the results comes
                // from that language code.
                var _lcatdescu = nrealm.All<KUserCatalogDescription>().Where(s => s.LanguageCode == "ESMX").ToList();

                // A catalog entry with more than one ESMX description appears once per
                // description, and the lookups in the loop take the first.
                var qlu = _lcatu.Join(_lcatdescu,
                        u => u.UserCatalogId,
                        ud => ud.UserCatalogId,
                       (u, ud) => new
                       {
                           u,
                           ud
                       });

                foreach (var doc in qlu)
                {
                    _listCatalog.Add(
                        new UserCatalogInfo()
                        {
                            SalesForceId = doc.u.SalesForceId,
                            CatalogRole = doc.u.CatalogRole,
                            Code = doc.u.Code,
                            Extra = doc.u.Extra,
                            CustomerType = doc.u.CustomerType,
                            SortOrder = doc.u.SortOrder,
                            Description = doc.ud.Description,
                        }
                        );
                }


                var _listSystemCatalog = new List<SystemCatalogInfo>();

                // System catalogs are read the same way and supply the event status and event type
                // descriptions.
                var _lcats = nrealm.All<KSystemCatalog>().Where(s => s.Status == "ACTV").ToList();
                var _lcatdescs = nrealm.All<KSystemCatalogDescription>().Where(s => s.LanguageCode == "ESMX").ToList();

                var qls = _lcats.Join(_lcatdescs,
                        u => u.SystemCatalogId,
                        ud => ud.SystemCatalogId,
                       (u, ud) => new
                       {
                           u,
                           ud
                       });

                foreach (var doc in qls)
                {
                    _listSystemCatalog.Add(
                        new SystemCatalogInfo()
                        {
                            SalesForceId = doc.u.SalesForceId,
                            CatalogRole = doc.u.CatalogRole,
                            Code = doc.u.Code,
                            Extra = doc.u.Extra,
                            SortOrder = doc.u.SortOrder,
                            Description = doc.ud.Description
                        }
                        );
                }

                // The user lists are filled from the customer-type switch below. The system lists
                // hold the event status and event type entries.
                var _listecat = new List<UserCatalogInfo>();
                var _listmcat = new List<UserCatalogInfo>();

                var _listesystemcat = new List<SystemCatalogInfo>();
                var _listmsystemcat = new List<SystemCatalogInfo>();

                //Consultar Systema de catálogo para Estatus
                _listesystemcat = _listSystemCatalog.Where(d => d.CatalogRole == "event_status").ToList();

                //Consultar Systema de catálogo para tipo de Eventos
                _listmsystemcat = _listSystemCatalog.Where(d => d.CatalogRole == "event_type").ToList();

                // The catalog roles are chosen once from the filter's customer type and used for
                // every row in the loop. The default branch covers any other type, including an
                // empty one.
                switch (filter.CustomerType)
                {
                    case "PHAR":
                        _listecat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.PHAR_TYPE).ToList();
                        _listmcat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.ECON_ACTV).ToList();
                        break;
                    case "INST":
                        _listecat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.INST_TYPE).ToList();
                        _listmcat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.LGIC_ACTV).ToList();
                        break;
                    case "DIST":
                        _listecat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.CORP_TYPE).ToList();
                        _listmcat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.LVNG_ARNG).ToList();
                        break;
                    default:
                        _listecat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.ESPL_TYPE).ToList();
                        _listmcat = _listCatalog.Where(q => q.CatalogRole == RoleTypes.MRKP_VALU).ToList();
                        break;
                }

                // These two names are declared outside the loop. A row whose pharmacy, institution
                // or distributor record is missing breaks out before assigning them, so it keeps
                // the names set for the previous row.
                var name_ecatt = string.Empty;
                var name_mcatt = string.Empty;

                // A to-do counts as active when today's local midnight falls within its start and
                // end dates.
                var dtNot = DateTime.Now.Date.ToTimeOffset();

                // Active to-dos, and on the next statement open check-ins (CheckIn set, CheckOut
                // null), are read once for all customers before the loop.
                var _ltodo = nrealm.All<KToDoModule>()
                    .Where(s => s.StartDate <= dtNot
                    && s.EndDate >= dtNot
                    && s.Status == "ACTV").ToList();
                
                //CheckIn_CheckOut

                var _lCheckIn = nrealm.All<KCustomerInOut>().ToList().Where(s => s.CheckIn != null && s.CheckOut == null).ToList();

                // One model is built per pairing of an event with a territory row, so an event can
                // appear more than once.
                foreach (var item in _lTerr)
                {
                    // Take(1).SingleOrDefault yields the first match or null and does not throw on
                    // duplicate codes.
                    var stat_tempCat = _listesystemcat.Where(s => s.Code == item.ev.Status).Take(1).SingleOrDefault();
                    var type_tempCat = _listmsystemcat.Where(s => s.Code == item.ev.EventType).Take(1).SingleOrDefault();

                    var desc_stat_tempCat = stat_tempCat != null ? stat_tempCat.Description : string.Empty;
                    var desc_type_tempCat = type_tempCat != null ? type_tempCat.Description : string.Empty;

                    //Dirección
                    KGeographyArea geoInfo = null;
                    KGeographyArea brickInfo = null;
                    KGeographyArea cpInfo = null;

                    // SingleOrDefault throws if two addresses share the ID. The outer catch then
                    // makes the whole call return null.
                    var addressInfo = _qaddr.Where(s => s.AddressId == item.ct.CallAddressId).SingleOrDefault();

                    // Zone, brick and postal code are each looked up by ID only when the address
                    // sets them. A missing area leaves its model field empty.
                    if (addressInfo != null)
                    {
                        if (addressInfo.ZoneId != null)
                            geoInfo = _qgeo.Where(s => s.GeographyAreaId == addressInfo.ZoneId).SingleOrDefault();

                        if (addressInfo.BrickId != null)
                            brickInfo = _qgeo.Where(s => s.GeographyAreaId == addressInfo.BrickId).SingleOrDefault();

                        if (addressInfo.PostalCodeId != null)
                            cpInfo = _qgeo.Where(s => s.GeographyAreaId == addressInfo.PostalCodeId).SingleOrDefault();
                    }

                    // The row's own customer type decides which detail table is read here, while
                    // the catalog lists come from the filter's type.
                    switch (item.c.CustomerType)
                    {
                        case "PHAR":
                            var phInfo = _qpharm.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();

                            if (phInfo == null)
                                break;

                            // Both descriptions are looked up by the pharmacy type code, one in
                            // each catalog list.
                            var catInfo = _listecat.Where(q => q.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();

                            // name_mcatt is set again right after this block by its own lookup,
                            // whichever branch runs here.
                            if (catInfo == null)
                            {
                                name_ecatt = string.Empty;
                                name_mcatt = string.Empty;                                
                            }
                            else
                            {
                                name_ecatt = catInfo.Description;
                            }
                            
                            var catInfo2 = _listmcat.Where(s => s.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();

                            name_mcatt = catInfo2 != null ? catInfo2.Description : string.Empty;
                            break;

                        case "INST":
                            var InstInfo = _qinst.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();

                            if (InstInfo == null)
                                break;

                            // These are the same two lookups as for pharmacies, using the
                            // institution type code.
                            var catInfoi = _listecat.Where(q => q.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();

                            if (catInfoi == null)
                            {
                                name_ecatt = string.Empty;
                                name_mcatt = string.Empty;
                            }
                            else
                            {
                                name_ecatt = catInfoi.Description;
                            }

                            
                            var catInfoi2 = _listmcat.Where(s => s.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();

                            name_mcatt = catInfoi2 != null ? catInfoi2.Description : string.Empty;
                            break;

                        case "DIST":

                            var DistInfo = _qdist.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();

                            if (DistInfo == null)
                                break;

                            // These are the same two lookups again, using the distributor type
                            // code.
                            var catInfod = _listecat.Where(q => q.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();

                            if (catInfod == null)
                            {
                                name_ecatt = string.Empty;
                                name_mcatt = string.Empty;
                            }
                            else
                            {
                                name_ecatt = catInfod.Description;
                            }

                            var catInfod2 = _listmcat.Where(s => s.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();

                            name_mcatt = catInfod2 != null ? catInfod2.Description : string.Empty;
                            break;

                        default:

                            try
                            {
                                // Other customers use their own Type and ValueClass codes. Any
                                // exception is swallowed, and the names keep their previous
                                // values.
                                var catInfon = _listecat.Where(q => q.Code == item.c.Type).Take(1).SingleOrDefault();

                                name_ecatt = catInfon != null ? catInfon.Description : string.Empty;

                                var catInfon2 = _listmcat.Where(s => s.Code == item.c.ValueClass).Take(1).SingleOrDefault();

                                name_mcatt = catInfon2 != null ? catInfon2.Description : string.Empty;
                            }
                            catch
                            {
                            }

                            break;                            
                    }

                    // EXPR maps to Express and VAP to VAP; every other type, including VIRT, stays
                    // Planned.
                    var regis_type = EventRegisterType.Planned;

                    switch (item.ev.EventType)
                    {
                        case "EXPR":
                            regis_type = EventRegisterType.Express;

                            break;
                        
                        case "VAP":
                            regis_type = EventRegisterType.VAP;

                            break;
                    }

                    // True when any active to-do or open check-in exists for this customer;
                    // neither list is limited to the territory.
                    var todoActive = _ltodo.Where(s => s.KCustomerId == item.c.CustomerId).Any();
                    var checkInActive = _lCheckIn.Where(s => s.CustomerId == item.c.CustomerId).Any();

                    // Category shows "-" when empty, and ContactEvent is true for any non-empty
                    // contact. ReprogramEvent uses >= 1900-01-02 while PlanDate uses >, so a
                    // reprogram date of exactly 1900-01-02 counts as reprogrammed here but does
                    // not change the plan date.
                    EventModel em = new EventModel()
                    {
                        ID = item.ev.EventId,
                        Name1 = item.c.Name1,
                        Name2 = item.c.Name2,
                        Name3 = item.c.Name3,
                        Name4 = item.c.Name4,
                        CustomerID = item.c.CustomerId,
                        CallGoal = item.ct.CallGoal,
                        Category = !string.IsNullOrEmpty(item.ct.CurrentCategory) ? item.ct.CurrentCategory : "-",
                        Address1 = addressInfo != null ? addressInfo.Line1Address : "",
                        Address2 = addressInfo != null ? addressInfo.Line2Address : "",
                        Address3 = addressInfo != null ? addressInfo.Line3Address : "",
                        AddressId = item.ct.CallAddressId,
                        LineAddress2 = geoInfo != null ? geoInfo.Description : "",
                        Type1 = name_ecatt,
                        Type2 = name_mcatt,
                        Status = item.ev.Status,
                        EventType = item.ev.EventType,
                        CustomerType = item.c.CustomerType,
                        StatusDescription = desc_stat_tempCat,
                        EventTypeDescription = desc_type_tempCat,
                        ERegisterType = item.ev.EventRegisterType,
                        EventRegisterType = regis_type,
                        PromotionalSpecitalty = item.ct.PromotionSpecialty,
                        ContactEvent = item.ev.EventContact != null && !string.IsNullOrEmpty(item.ev.EventContact),
                        ReprogramEvent = item.ev.ReprogramDate >= new DateTimeOffset(new DateTime(1900, 1, 2)),
                        Cp = cpInfo != null ? cpInfo.GeographyAreaId.ToString() : "",
                        Brick = brickInfo != null ? brickInfo.Description : "",
                        State = addressInfo != null ? addressInfo.StateId.ToSafeStringOrEmpty() : "",
                        City = addressInfo != null ? addressInfo.CityId.ToSafeStringOrEmpty() : "",
                        Municipality = addressInfo != null ? addressInfo.MunicipalityId.ToSafeStringOrEmpty() : "",
                        ActiveToDo = todoActive,
                        WithoutInventory = item.ev.WithoutInventory,
                        WithoutSignature = item.ev.WithoutSignature,
                        ActiveCheckIn = checkInActive,
                        WithoutSamples = item.ev.WithoutSamples,
                    };

                    // A date conversion failure is written to the console, and the model is still
                    // added with whatever dates were set before the failure.
                    try
                    {
                        // ForceTimeZone chooses the UTC-based setters for both program and
                        // register dates.
                        if (!Global.Default.ForceTimeZone)
                        {
                            // Without ForceTimeZone, the program date comes from SetProgramDate
                            // and the register date from ToSafeDateTime4.
                            SetProgramDate(item.ev, em);
                            em.RegisterDate = item.ev.RegisterDatetime.ToSafeDateTime4();
                        }
                        else
                        {
                            SetProgramDateUtc(item.ev, em);
                            SetRegisterDateUtc(item.ev, em);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error conv fechas: " + ex.Message);
                    }

                    Data.Add(em);
                }

                // Address criteria compare catalog codes with the model's text fields. For
                // example, State is the address StateId turned to text and is matched against
                // State.Code.
                if (advanced != null)
                {
                    // Each address criterion is optional. An unset criterion compares a field with
                    // itself, which is always true for these strings, so it keeps every row.
                    var cpUDF = Data.AsQueryable().Where(q =>
                       (advanced.CpZone != null ? q.Cp == advanced.CpZone.Code : q.Cp == q.Cp)
                   && (!string.IsNullOrEmpty(advanced.Brick) ? q.Brick == advanced.Brick : q.Brick == q.Brick)
                   && (advanced.State != null ? q.State == advanced.State.Code : q.State == q.State)
                   && (advanced.City != null ? q.City == advanced.City.Code : q.City == q.City)
                   && (advanced.Municipality != null ? q.Municipality == advanced.Municipality.Code : q.Municipality == q.Municipality)
                   ).ToList();

                    // Data is replaced by the filtered list, so rows failing any set address
                    // criterion are gone for the name filter and the sort.
                    Data = cpUDF;
                }
                
                
                // This second name filter runs on the built models, as a case- and
                // accent-insensitive substring match on either name form.
                if (!string.IsNullOrEmpty(filter.Name1))
                    Data = Data.Where(q => q.NameDescription2.KpRemoveAccents().Contains(filter.Name1.KpRemoveAccents(), StringComparison.OrdinalIgnoreCase) ||
                    q.NameDescription1.KpRemoveAccents().Contains(filter.Name1.KpRemoveAccents(), StringComparison.OrdinalIgnoreCase)
                    ).ToList();

                // LINQ OrderBy is stable, so rows with equal keys keep their earlier order. A sort
                // value not listed here leaves the order unchanged.
                switch (sort)
                {
                    case EventSearchSortEnum.Name:
                        switch (filter.CustomerType)
                        {
                            case "DCTR":
                            case "NPRE":
                                    
                                // For doctor-type customers, the session's CustomerNameType (0–4)
                                // picks the name form to sort on. Any other value, or no session,
                                // leaves Data in join order.
                                switch(Global.Default.Sesion?.CustomerNameType)
                                {
                                    // Each case sorts on one NameDescription field of the model,
                                    // and IsDesc picks the direction.
                                    case 0:
                                        if (!IsDesc)
                                            Data = Data.OrderBy(s => s.NameDescription0).ToList();
                                        else
                                            Data = Data.OrderByDescending(s => s.NameDescription0).ToList();
                                        break;
                                    case 1:
                                        if (!IsDesc)
                                            Data = Data.OrderBy(s => s.NameDescription1).ToList();
                                        else
                                            Data = Data.OrderByDescending(s => s.NameDescription1).ToList();
                                        break;
                                    case 2:
                                        if (!IsDesc)
                                            Data = Data.OrderBy(s => s.NameDescription2).ToList();
                                        else
                                            Data = Data.OrderByDescending(s => s.NameDescription2).ToList();
                                        break;
                                    case 3:
                                        if (!IsDesc)
                                            Data = Data.OrderBy(s => s.NameDescription3).ToList();
                                        else
                                            Data = Data.OrderByDescending(s => s.NameDescription3).ToList();
                                        break;
                                    case 4:
                                        if (!IsDesc)
                                            Data = Data.OrderBy(s => s.NameDescription4).ToList();
                                        else
                                            Data = Data.OrderByDescending(s => s.NameDescription4).ToList();
                                        break;
                                }

                                break;
                            // This branch also covers an empty filter customer type, not only
                            // pharmacies, institutions and distributors.
                            default:

                                // All other customer types sort by NameDescription4.
                                if (!IsDesc)
                                    Data = Data.OrderBy(s => s.NameDescription4).ToList();
                                else
                                    Data = Data.OrderByDescending(s => s.NameDescription4).ToList();
                                break;

                        }
                        break;
                    // Category sorts as text, so rows without a category sort by their "-"
                    // placeholder.
                    case EventSearchSortEnum.Category:
                        if (!IsDesc)
                            Data = Data.OrderBy(s => s.Category).ToList();
                        else
                            Data = Data.OrderByDescending(s => s.Category).ToList();
                        break;
                    // PlanDate sorts by the model's ProgramDate as set during date conversion. A
                    // row whose conversion failed keeps whatever value the model had.
                    case EventSearchSortEnum.PlanDate:
                        if (!IsDesc)
                            Data = Data.OrderBy(s => s.ProgramDate).ToList();
                        else
                            Data = Data.OrderByDescending(s => s.ProgramDate).ToList();
                        break;
                    // RegisterDate sorts by the model's register date from the same conversion
                    // step.
                    case EventSearchSortEnum.RegisterDate:
                        if (!IsDesc)
                            Data = Data.OrderBy(s => s.RegisterDate).ToList();
                        else
                            Data = Data.OrderByDescending(s => s.RegisterDate).ToList();
                        break;
                    // CallGoal sorts numerically by the territory row's goal copied into the
                    // model.
                    case EventSearchSortEnum.CallGoal:
                        if (!IsDesc)
                            Data = Data.OrderBy(s => s.CallGoal).ToList();
                        else
                            Data = Data.OrderByDescending(s => s.CallGoal).ToList();
                        break;
                }

                // The returned list may be empty; null comes only from the catch.
                return Data;
            }
            catch
            {
                // Any exception yields null rather than an empty list, so callers must handle null
                // separately from "no events".
                return null;
            }
        }
    }
}
