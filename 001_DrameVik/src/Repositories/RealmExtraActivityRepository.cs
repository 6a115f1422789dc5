/*
 * Reads and writes extra-activity records in a Realm database, converting between stored
 * KExtraActivity objects and ExtraActivityModel objects. Listing filters stored records by status
 * and one date predicate and can order them. It then fills in type and subtype descriptions from
 * the "ESMX" user catalogs and picks plain or UTC-based dates for each record. Saving uses one
 * write transaction that marks the record pending and due for sync, and adds an entity log in the
 * same commit. Catalog queries, cycle counts and saves read Default.Sesion, so a session must be
 * set before they are called.
 */
namespace DrameVik.Repositories
{
    using DrameVik.Models;
    using Realms;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using static DrameVik.Global;

    /// <summary>
    /// Uses _realm, GetUserCatalogs and CreateEntityLog from RealmBaseRepository.
    /// </summary>
    public class RealmExtraActivityRepository : RealmBaseRepository, IExtraActivityRepository
    {
        public RealmExtraActivityRepository()
        {
        }

        /// <summary>
        /// Orders by filter.Desc direction when a sort is given, filters by exact Status match plus
        /// the date predicate, then maps each record to a model in that order.
        /// </summary>
        public List<ExtraActivityModel> GetExtraActivityList(ExtraActivityModel filter, ExtraActivitySortEnum sort = ExtraActivitySortEnum.None)
        {
            List<ExtraActivityModel> extraActivitys = new List<ExtraActivityModel>();

            var desc = filter.Desc;

            List<KExtraActivity> extraActivitysInfo = null;
            // Applies when neither a full start/end range nor a validated date is supplied,
            // keeping only records with a nonzero TerritoryId.
            Expression<Func<KExtraActivity, bool>> predicate = q => q.TerritoryId != 0;
            // Both bounds are required; a start date alone leaves the default predicate. The range
            // keeps only activities lying wholly inside it, e.g. bounds 1–31 Mar keep an activity
            // from 5–10 Mar but not one from 28 Mar–2 Apr.
            if(filter.StartDate.HasValue) {
                if(filter.EndDate.HasValue) {
                    var startDate = filter.StartDate.Value;
                    var endDate = filter.EndDate.Value;
                    predicate = q => q.StartDate >= startDate && q.EndDate <= endDate;
                }
            }
            // Checked after the range, so when a validated date is given it replaces the range and
            // keeps records validated on or after that date.
            if(filter.ValidatedDate.HasValue) {
                predicate = q => q.ValidatedDate != null && q.ValidatedDate >= filter.ValidatedDate.Value;
            }

            if (sort != ExtraActivitySortEnum.None)
            {
                IOrderedQueryable<KExtraActivity> list = null;
                switch (sort)
                {
                    case ExtraActivitySortEnum.Name:
                        if (!desc)
                        {
                            list = _realm.All<KExtraActivity>().OrderBy(o => o.Title);
                        }
                        else
                        {
                            list = _realm.All<KExtraActivity>().OrderByDescending(o => o.Title);
                        }

                        break;

                    case ExtraActivitySortEnum.StartDate:
                        if (!desc)
                        {
                            list = _realm.All<KExtraActivity>().OrderBy(o => o.StartDate);
                        }
                        else
                        {
                            list = _realm.All<KExtraActivity>().OrderByDescending(o => o.StartDate);
                        }

                        break;

                    case ExtraActivitySortEnum.Type:
                        if (!desc)
                        {
                            list = _realm.All<KExtraActivity>().OrderBy(o => o.Type);
                        }
                        else
                        {
                            list = _realm.All<KExtraActivity>().OrderByDescending(o => o.Type);
                        }

                        break;
                }

                // The status and date filters run after ordering, so the chosen order carries into
                // the materialized list.
                extraActivitysInfo = list.Where(s => s.Status == filter.Status)?.Where(predicate).ToList();
            }
            else
            {
                extraActivitysInfo =  _realm.All<KExtraActivity>().Where(s => s.Status == filter.Status)?.Where(predicate).ToList();
            }

            // Catalogs are loaded once before the loop instead of once per record, and unlike
            // GetActivityTypeCatalog they are not restricted to the session's SalesForceId.
            var catalogType = GetUserCatalogs("ESMX")?.Where(s => s.CatalogRole == "ExtraActivity_Type")?.ToList();
            var catalogSubtype = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "ExtraActivity_subtype")?.ToList();

            foreach (KExtraActivity item in extraActivitysInfo)
            {
                string typeDescription = string.Empty;
                string subtypeDescription = string.Empty;
                // Take(1) keeps SingleOrDefault from throwing when several catalog entries share a
                // code; the first match wins.
                var cat1 = catalogType?.Where(s => s.Code == item.Type)?.Take(1).SingleOrDefault();
                if (cat1 != null)
                {
                    typeDescription = cat1.Description;
                }

                // A subtype is looked up only under a resolved type, because subtype entries match
                // on their own Code and on the parent type code held in Extra. A subtype code
                // under "PERS" does not match the same code under "COME".
                if (cat1 != null)
                {
                    var cat2 = catalogSubtype?.Where(s => s.Code == item.Subtype && s.Extra == cat1.Code)?.Take(1).SingleOrDefault();
                    if (cat2 != null)
                    {
                        subtypeDescription = cat2.Description;
                    }
                }

                ExtraActivityModel newExtraActivity = new ExtraActivityModel()
                {
                    Title = item.Title,
                    Status = item.Status,
                    Description = item.Note,
                    ID = item.ExtraActivityId,
                    TypeDescription = typeDescription,
                    SubTypeDescription = subtypeDescription
                };

                // SaveExtraActivity sets TimeZoneHour only when Default.ForceTimeZone is on.
                // Records without it use their plain date fields, and the others take their dates
                // from the UTC copies.
                if (!item.TimeZoneHour.HasValue)
                {
                    newExtraActivity.StartDate = item.StartDate.ToSafeDateTime2();
                    newExtraActivity.EndDate = item.EndDate.ToSafeDateTime2();
                    newExtraActivity.CreatedDate = item.CreatedDate.ToSafeDateTime2();
                    newExtraActivity.StatusChangeDate = item.StatusChangeDate.ToSafeDateTime2();
                    newExtraActivity.ValidatedDate = item.ValidatedDate.ToSafeDateTime2();
                }
                else
                {
                    SetDatesUtc(item, newExtraActivity);
                }

                extraActivitys.Add(newExtraActivity);
            }

            return extraActivitys;
        }
        /// <summary>
        /// Inserts or updates one record and returns true once the transaction commits. If anything
        /// throws inside the block, the transaction is disposed without commit and the exception
        /// propagates.
        /// </summary>
        public bool SaveExtraActivity(ExtraActivityModel activity)
        {
            bool forrReturn = false;
            using (var transaction = _realm.BeginWrite())
            {
                KExtraActivity newExtraActivity = null;
                bool updating = false;

                // A non-empty ID means an edit of the existing record with that ExtraActivityId,
                // and an empty one creates a new record.
                if (!string.IsNullOrEmpty(activity.ID))
                {
                    newExtraActivity = _realm.All<KExtraActivity>().Where(s => s.ExtraActivityId == activity.ID).SingleOrDefault();
                    updating = true;
                }
                else
                {
                    // The GUID id and CreatedDate are set only on creation, so edits keep the
                    // original creation date.
                    newExtraActivity = new KExtraActivity()
                    {
                        ExtraActivityId = Guid.NewGuid().ToString(),
                        CreatedDate = DateTime.Now.ToTimeOffset()
                    };

                    updating = false;
                }

                // Every save, including an edit, puts the activity back to pending and stamps it
                // with the session's employee and territory.
                newExtraActivity.Status = "PEND";
                newExtraActivity.Title = activity.Title;
                newExtraActivity.Note = activity.Description;
                newExtraActivity.Type = activity.Type;
                newExtraActivity.Subtype = activity.SubType;
                // StartDate and EndDate must both have values, and the time of day is dropped.
                newExtraActivity.StartDate = activity.StartDate.Value.Date;
                newExtraActivity.EndDate = activity.EndDate.Value.Date;

                newExtraActivity.EmployeeId = Default.Sesion.EmployeeID;
                newExtraActivity.TerritoryId = Default.Sesion.TerritoryID;
                newExtraActivity.StatusChangeDate = DateTime.Now.ToTimeOffset();
                // ShouldSync true with Uploaded false marks the record for the next upload.
                newExtraActivity.ShouldSync = true;
                newExtraActivity.LastUpdated = DateTime.Now.ToTimeOffset();
                newExtraActivity.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                newExtraActivity.Uploaded = false;

                // With a forced time zone, the current offset hour and UTC copies of the dates are
                // stored too. GetExtraActivityList later reads them through SetDatesUtc.
                if (Default.ForceTimeZone)
                {
                    var currentUtcDate = DateTime.Now.ToUniversalTime();
                    newExtraActivity.TimeZoneHour = Default.LocalZoneHour;

                    newExtraActivity.UtcStartDate = activity.StartDate.Value.Date.ToUniversalTime();
                    newExtraActivity.UtcEndDate = activity.EndDate.Value.Date.ToUniversalTime();
                    newExtraActivity.UtcStatusChangeDate = currentUtcDate;

                    // Mirrors CreatedDate, which is also set only on creation.
                    if (!updating)
                    {
                        newExtraActivity.UtcCreatedDate = currentUtcDate;
                    }
                }

                // update: true lets Realm overwrite the stored object with the same primary key. A
                // new object is added with update: false.
                _realm.Add(newExtraActivity, update: updating);


                var syncLog = Constants.SYNC_NUEVA_ACTVIDAD;

                // Edits are logged under the same sync constant as new activities, keyed by the
                // activity id. The log is written inside the same transaction, so the record and
                // its log commit together.
                var log = CreateEntityLog(syncLog, "", newExtraActivity.ExtraActivityId.ToString());
                _realm.Add(log, update: false);
                transaction.Commit();
                forrReturn = true;
            }

            return forrReturn;
        }

        /// <summary>
        /// Returns activity types for the session's SalesForceId, ordered by SortOrder.
        /// </summary>
        public List<UserCatalogInfo> GetActivityTypeCatalog()
        {
            var catalog = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "ExtraActivity_Type" && s.SalesForceId == Default.Sesion.SalesForceId)?.ToList();

            return catalog?.OrderBy(d => d.SortOrder)?.ToList();
        }

        /// <summary>
        /// Returns subtypes whose Extra equals the given type code, e.g. "PERS" yields only entries
        /// whose Extra is "PERS", for the session's SalesForceId and ordered by SortOrder.
        /// </summary>
        public List<UserCatalogInfo> GetActivitySubTypeCatalog(string type)
        {
            var catalog = GetUserCatalogs("ESMX")?.Where(s => s.CatalogRole == "ExtraActivity_subtype" && s.Extra == type && s.SalesForceId == Default.Sesion.SalesForceId).ToList();

            return catalog?.OrderBy(d => d.SortOrder).ToList();
        }

        public List<ActivityCount> GetActivityCounts()
        {
            // ToList loads every stored record first, so the date conversion and cycle comparison
            // run in memory. Only activities lying wholly within the session cycle are counted.
            var extraActivityList = _realm.All<KExtraActivity>().ToList()?
                .Select(a => new
                {
                    a,
                    StartDate = a.StartDate.ToSafeDateTime2(),
                    EndDate = a.EndDate.ToSafeDateTime2()
                })?.Where(s => s.StartDate >= Default.Sesion.CycleStartDate && s.EndDate <= Default.Sesion.CycleEndDate)?.ToList();

            // Always returns two entries, "PERS" counts first and "COME" counts second. Each
            // counts PEND, ACPT and RJCT statuses, and records with any other type or status are
            // left out.
            return new List<ActivityCount>()
            {
                new ActivityCount
                {
                    Pend = extraActivityList.Where(s => s.a.Type == "PERS" && s.a.Status == "PEND").Count(),
                    Acept = extraActivityList.Where(s => s.a.Type == "PERS" && s.a.Status == "ACPT").Count(),
                    Reject = extraActivityList.Where(s => s.a.Type == "PERS" && s.a.Status == "RJCT").Count()
                },
                new ActivityCount
                {
                    Pend = extraActivityList.Where(s => s.a.Type == "COME" && s.a.Status == "PEND").Count(),
                    Acept = extraActivityList.Where(s => s.a.Type == "COME" && s.a.Status == "ACPT").Count(),
                    Reject = extraActivityList.Where(s => s.a.Type == "COME" && s.a.Status == "RJCT").Count()
                }
            };
        }

        /// <summary>
        /// Fills model dates from the UTC fields. Fields whose UTC value is null keep whatever the
        /// model already holds.
        /// </summary>
        private void SetDatesUtc(KExtraActivity extraActivityInfo, ExtraActivityModel extraActivity)
        {
            // When the stored offset differs from Default.LocalZoneHour, the dates are converted
            // with the stored offset hour. For example, a record saved at -6 and read while
            // LocalZoneHour is -5 is converted with -6.
            if (extraActivityInfo.TimeZoneHour.HasValue && extraActivityInfo.TimeZoneHour.Value != Default.LocalZoneHour)
            {
                if (extraActivityInfo.UtcStartDate.HasValue)
                {
                    extraActivity.StartDate = extraActivityInfo.UtcStartDate.ToSafeDateTimeCalculatingByOffset(extraActivityInfo.TimeZoneHour.Value).Value;
                }

                if (extraActivityInfo.UtcEndDate.HasValue)
                {
                    extraActivity.EndDate = extraActivityInfo.UtcEndDate.ToSafeDateTimeCalculatingByOffset(extraActivityInfo.TimeZoneHour.Value).Value;
                }

                if (extraActivityInfo.UtcCreatedDate.HasValue)
                {
                    extraActivity.CreatedDate = extraActivityInfo.UtcCreatedDate.ToSafeDateTimeCalculatingByOffset(extraActivityInfo.TimeZoneHour.Value).Value;
                }

                if (extraActivityInfo.UtcStatusChangeDate.HasValue)
                {
                    extraActivity.StatusChangeDate = extraActivityInfo.UtcStatusChangeDate.ToSafeDateTimeCalculatingByOffset(extraActivityInfo.TimeZoneHour.Value).Value;
                }

                if (extraActivityInfo.UtcValidatedDate.HasValue)
                {
                    extraActivity.ValidatedDate = extraActivityInfo.UtcValidatedDate.ToSafeDateTimeCalculatingByOffset(extraActivityInfo.TimeZoneHour.Value).Value;
                }
            }
            else
            {
                // When the stored offset equals Default.LocalZoneHour, the plain UTC-to-local
                // conversion is used.
                if (extraActivityInfo.UtcStartDate.HasValue)
                {
                    extraActivity.StartDate = extraActivityInfo.UtcStartDate.ToSafeDateTimeFromUtc();
                }

                if (extraActivityInfo.UtcEndDate.HasValue)
                {
                    extraActivity.EndDate = extraActivityInfo.UtcEndDate.ToSafeDateTimeFromUtc();
                }

                if (extraActivityInfo.UtcCreatedDate.HasValue)
                {
                    extraActivity.CreatedDate = extraActivityInfo.UtcCreatedDate.ToSafeDateTimeFromUtc().Value;
                }

                if (extraActivityInfo.UtcStatusChangeDate.HasValue)
                {
                    extraActivity.StatusChangeDate = extraActivityInfo.UtcStatusChangeDate.ToSafeDateTimeFromUtc();
                }

                if (extraActivityInfo.UtcValidatedDate.HasValue)
                {
                    extraActivity.ValidatedDate = extraActivityInfo.UtcValidatedDate.ToSafeDateTimeFromUtc();
                }
            }
        }
    }

}
