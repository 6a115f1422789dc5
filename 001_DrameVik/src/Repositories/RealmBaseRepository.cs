/*
 * Reads catalog, rule and geography data from a local Realm database into in-memory model lists,
 * and builds validation and sync-log records for derived repositories to use. The constructor
 * opens one Realm instance, kept in a protected field that the query methods share.
 * GetSystemCatalogs and GetSystemRuleById can instead run against another Realm, either passed in
 * or opened from the same stored configuration. The catalog methods keep only active rows
 * ("ACTV"), inner-join them with descriptions in one language, and project the result into info
 * objects. CreateValidation and CreateEntityLog only construct objects stamped with the current
 * session's territory and employee; neither writes anything to the Realm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public class RealmBaseRepository
    {
        /// <summary>
        /// Opened once in the constructor and reused by every query unless a caller supplies or
        /// requests another Realm.
        /// </summary>
        protected Realm _realm;
        /// <summary>
        /// Kept so that GetSystemRuleById can open a second instance with the same path and schema
        /// version.
        /// </summary>
        protected RealmConfiguration config;

        public RealmBaseRepository()
        {
            config = new RealmConfiguration(AppConstants.REALM_APP)
            {
				SchemaVersion = 57
            };

			// Realm instances are tied to the thread that opened them, so this repository belongs
			// to the thread that constructed it.
			_realm = Realm.GetInstance(config);
        }

        #region UserCatalogs 

        public List<UserCatalogInfo> GetUserCatalogs(string language = "ESMX")
        {
            List<UserCatalogInfo> _outputlist = new List<UserCatalogInfo>();
            // Both sides are materialized with ToList, so the join below runs as LINQ to Objects
            // in memory rather than in the Realm query provider.
            var userCatalogs = _realm.All<KUserCatalog>().Where(s => s.Status == "ACTV").ToList();
            var descUsr = _realm.All<KUserCatalogDescription>().Where(s => s.LanguageCode == language).ToList();

            // This is an inner join: an active catalog with no description in the requested
            // language is dropped, and one with two matching descriptions yields two output
            // entries.
            var joinedCatalog = (from u in userCatalogs
                                 join ud in descUsr on u.UserCatalogId equals ud.UserCatalogId
                                 select new { u, ud });

            foreach (var uc in joinedCatalog)
            {
                _outputlist.Add(new UserCatalogInfo
                {
                    SalesForceId = uc.u.SalesForceId,
                    CatalogRole = uc.u.CatalogRole,
                    Code = uc.u.Code,
                    Extra = uc.u.Extra,
                    SortOrder = uc.u.SortOrder,
                    Description = uc.ud.Description,
                    CustomerType = uc.u.CustomerType
                });
            }
            return _outputlist;
        }

        #endregion

        #region SystemCatalogs

        public List<SystemCatalogInfo> GetSystemCatalogs(string language = "ESMX", Realm otherRealm = null)
        {
            // A null argument falls back to the shared instance.
            var realm = otherRealm == null ? _realm : otherRealm;
            List<SystemCatalogInfo> _outputlist = new List<SystemCatalogInfo>();
            var systemCatalogs = realm.All<KSystemCatalog>().Where(s => s.Status == "ACTV").ToList();
            var descSys = realm.All<KSystemCatalogDescription>().Where(s => s.LanguageCode == language).ToList();

            var joinedCatalog = (from u in systemCatalogs
                                 join ud in descSys on u.SystemCatalogId equals ud.SystemCatalogId
                                 select new { u, ud });

            foreach (var uc in joinedCatalog)
            {
                _outputlist.Add(new SystemCatalogInfo
                {
                    SalesForceId = uc.u.SalesForceId,
                    CatalogRole = uc.u.CatalogRole,
                    Code = uc.u.Code,
                    Extra = uc.u.Extra,
                    SortOrder = uc.u.SortOrder,
                    Description = uc.ud.Description
                });
            }
            return _outputlist;
        }

		#endregion

		#region SystemRules

        /// <summary>
        /// Realm selection: otherRealm true with no instance opens a fresh Realm from config,
        /// otherRealm false with an instance uses that instance, and both remaining combinations
        /// use the shared _realm.
        /// </summary>
        public BRuleModel GetSystemRuleById(string ID, bool otherRealm = false, string customerType = "", Realm instanceRealm = null)
        {
            Realm _otherRealm = _realm;

            if (otherRealm && instanceRealm == null) _otherRealm = Realm.GetInstance(config);
            else if (!otherRealm && instanceRealm != null) _otherRealm = instanceRealm;

            // SingleOrDefault returns null when no rule has this ID, which leads to the empty
            // BRuleModel at the end, and throws if two rules share the ID.
            KSystemRules rule = _otherRealm.All<KSystemRules>().Where(s => s.SystemRuleId == ID).SingleOrDefault();

            if (rule != null)
            {
                // With no customer type, the rule's own Value is returned, and a null Value
                // becomes 0.
                if (customerType == "")
                {
                    BRuleModel data = new BRuleModel();
                    data.ID = rule.SystemRuleId;
                    data.Value = rule.Value == null ? 0 : (int)rule.Value;
                    return data;
                }
                else
                {
                    // Configuration rows must belong to the session's sales force and apply either
                    // to every customer type ("ALL") or to the one requested.
                    var cfgRules = _otherRealm.All<KRuleConfig>().Where(s => s.SystemRuleId == ID && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == "ALL" || s.CustomerType == customerType)).ToList();
                    // Exception rows apply to the session's territory and only inside their
                    // validity window, created before now and expiring after now.
                    var exRules = _otherRealm.All<KExceptionRules>().Where(ex => ex.TerritoryId == (int?)Global.Default.Sesion.TerritoryID && ex.CreatedDatetime < DateTimeOffset.Now && ex.ExpirationDatetime > DateTimeOffset.Now && ex.SystemRuleId == ID).ToList();

                    // Take(1) before SingleOrDefault yields the first match or null, so several
                    // matching rows never throw here.
                    KExceptionRules exRuleAll = exRules.Where(e => e.CustomerType == "ALL").Take(1).SingleOrDefault();
                    KExceptionRules exRuleSpecific = exRules.Where(e => e.CustomerType == customerType).Take(1).SingleOrDefault();
                    KRuleConfig cfgRuleAll = cfgRules.Where(a => a.CustomerType == "ALL").Take(1).SingleOrDefault();
                    KRuleConfig cfgRuleSpecific = cfgRules.Where(a => a.CustomerType == customerType).Take(1).SingleOrDefault();

                    var cfgValueAll = cfgRuleAll?.Value;
                    var cfgValueSpecific = cfgRuleSpecific?.Value;
                    // An exception replaces a configured value only when a configuration row of
                    // the same kind, ALL or specific, exists; an exception alone is ignored.
                    if (exRuleAll != null && cfgRuleAll != null) cfgValueAll = exRuleAll.Value;
                    if (exRuleSpecific != null && cfgRuleSpecific != null) cfgValueSpecific = exRuleSpecific.Value;

                    int ruleValue = 0;

                    // A specific configuration wins over ALL, and with neither the value stays 0.
                    // For example, ALL=5 and specific=8 gives 8, while ALL=5 alone with an active
                    // ALL exception of 3 gives 3.
                    if (cfgRuleAll != null && cfgRuleSpecific != null)
                    {
                        ruleValue = (int)cfgValueSpecific;
                    }
                    else if (cfgRuleAll == null && cfgRuleSpecific != null)
                    {
                        ruleValue = (int)cfgValueSpecific;
                    }
                    else if (cfgRuleAll != null && cfgRuleSpecific == null)
                    {
                        ruleValue = (int)cfgValueAll;
                    }

                    return new BRuleModel {
                        ID = rule.SystemRuleId,
                        Value = ruleValue
                    };
                }
            }

            return new BRuleModel();
        }

        #endregion

        /// <summary>
        /// Returns every geography area unfiltered, as a flat list; the hierarchy can be rebuilt
        /// through ParentAreaId and GeographyLevel.
        /// </summary>
        public List<GeoCatalog> GetGeography()
        {
            List<GeoCatalog> geographyList = new List<GeoCatalog>();
            var geoCat = _realm.All<KGeographyArea>().ToList();
            foreach (var geo in geoCat)
            {
                geographyList.Add(new GeoCatalog
                {
                    Description = geo.Description,
                    GeographyAreaId = geo.GeographyAreaId,
                    GeographyLevel = geo.GeographyLevel,
                    ParentAreaId = geo.ParentAreaId
                });
            }
            return geographyList;
        }


        #region TransactionMethods

        protected KValidationEvent CreateValidation(string queryAply, string queryDeny, string old_value, string new_value, 
            bool validacionautomatica = false, string CustomerId = "", string FieldTable = "", 
            string note = "", string entityTable = "", string validationApplyType = "", string rawOldValue = "", string rawNewValue = "", 
            bool? posibleduplicated = false)
        {
            // A null argument is normalized to false, so posibleDuplicate is never stored as null.
            posibleduplicated = posibleduplicated == null ? false : posibleduplicated;
            // The code is "NEW" when new_value is "NEW", "INAC" only for an inactivation on
            // customer_territory, and "MODF" otherwise; for example, "INAC" on another table stays
            // "MODF".
            string valCode = "MODF";
            if (new_value == "NEW")
                valCode = "NEW";
            if (new_value == "INAC" && entityTable == "customer_territory")
                valCode = "INAC";

            // An automatic validation is created already accepted, with Type "AUTO", status "ACPT"
            // and a fixed note, while ValidationCode still holds the computed code. Otherwise the
            // event is pending with the caller's note.
            KValidationEvent data = new KValidationEvent
            {
                ValidationEventId = Guid.NewGuid().ToString(),
                Type = validacionautomatica ? "AUTO" : valCode,
                EntityTable = entityTable,
                FieldTable = FieldTable,
                SqlApply = queryAply,
                SqlDeny = queryDeny,
                CustomerId = CustomerId,
                CreatorTerritoryId = Global.Default.Sesion.TerritoryID,
                CreatorEmployeeId = Global.Default.Sesion.EmployeeID,
                OldValue = old_value,
                NewValue = new_value,
                CreatedDate = DateTime.Now,
                AppliedDate = null,
                ApplierEmployeeId = Global.Default.Sesion.EmployeeID,
                ApplierTerritoryId = Global.Default.Sesion.TerritoryID,
                ValidationCode = valCode,
				ValidationStatus = validacionautomatica ? "ACPT" : "PEND",
                Notes = validacionautomatica ? "VALIDACION AUTOMATICA" : note,
                LastUpdated = DateTime.Now.ToTimeOffset(),
                ClientLastUpdated = DateTime.Now.ToTimeOffset(),
                Uploaded = false,
                ValidationApplyType = validationApplyType,
                RawNewValue = rawNewValue,
                RawOldValue = rawOldValue,
                previewValidationStatus = "PEND",
                posibleDuplicate = posibleduplicated
            };

            // When the time zone is forced, the UTC creation time and the configured zone hour are
            // recorded alongside the local dates.
            if (Global.Default.ForceTimeZone)
            {
                DateTime now = System.DateTime.Now.ToUniversalTime();
                data.TimeZoneHour = Global.Default.LocalZoneHour;
                data.UtcCreatedDate = now;
                data.UtcAppliedDate = null;
            }

            return data;
        }

        protected KEntitySyncLog CreateEntityLog(string type, string subtype, string CrmId, List<string> validations = null)
        {
            // New log entries start as not uploaded, with no upload date, and are saved under the
            // session's territory.
            KEntitySyncLog syncEntity = new KEntitySyncLog
            {
                EntityLogId = Guid.NewGuid().ToString(),
                TerritoryId = Global.Default.Sesion.TerritoryID,
                Type = type,
                SubType = subtype,
                IsUploaded = false,
                CrmEntityId = CrmId,
                SavedDate = DateTime.Now.ToTimeOffset(),
                UploadedDate = null
            };
            // The validation identifiers are joined with "|", so ["a","b"] becomes "a|b". A null
            // or empty list leaves RowChanges unset.
            if (validations != null)
            {
                if (validations.Count > 0)
                {
                    syncEntity.RowChanges = string.Join("|", validations);
                }
            }
            return syncEntity;
        }

		#endregion
	}
}
