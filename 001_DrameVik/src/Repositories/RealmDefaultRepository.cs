/*
 * Serves the app's local Realm data for session, profile, messaging, rule and time-zone work.
 * GetSesionObject checks the stored credentials, then walks from system user to employee,
 * territory, sales force and the cycle covering today. It folds rule values from GetSystemRuleById
 * and GetSystemRules into one SesionModel. Message, module-rule, CRM-config, link and cycle-day
 * reads filter on Global.Default.Sesion, so that session must be set before they are called.
 * Writes run in Realm write transactions, and employee and message edits set Uploaded false and
 * add an entity log in the same commit. The Refresh*Dates methods fill or clear UTC copies of
 * stored local timestamps, and RefreshEntitiesByDefault runs them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using DrameVik.Models;
using Realms;
using Xamarin.Essentials;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Methods read and write through the shared _realm instance, except that GetSesionObject and
    /// GetModuleRules can open their own instance from config when asked. Many lookups take the
    /// first or only record of a type. With several records present, either only the first is used
    /// or SingleOrDefault throws, depending on the method.
    /// </summary>
    public class RealmDefaultRepository : RealmBaseRepository, IDefaultRepository
    {

        public string descripcion { get; set; }

        /// <summary>
        /// Holds no state of its own; all setup is left to the base constructor.
        /// </summary>
        public RealmDefaultRepository() : base()
        {
        }

        /// <summary>
        /// Returns null when no system user is stored, or, with change false, when the username or
        /// password does not match that user. Change true skips the credential test and rebuilds
        /// the session for the stored user. Cycle, cycle-week, rule and pending-count lookups run
        /// inside empty catch blocks and fall back to defaults. The user, employee, territory,
        /// sales force and login-info lookups are not guarded. As a side effect the method may
        /// write the current time-zone name into the login record.
        /// </summary>
        public SesionModel GetSesionObject(int territoryId, string username = "", string password = "", bool change = false, bool otherRealm = false)
        {
            // With otherRealm set, a separate instance opened from config replaces the shared
            // _realm. Every later query here and the time-zone write use the chosen instance, and
            // the flag is also passed to each GetSystemRuleById call.
            Realm realmLocal = _realm;
            if (otherRealm)
            {
                realmLocal = Realm.GetInstance(config);
            }
            KSystemUsers systemUser = null;

            if (!change)
            {
                // Only the first stored user is considered. ToList loads all users, Take(1) keeps
                // one, and SingleOrDefault then yields that user, or null on an empty table,
                // without throwing on duplicates.
                systemUser = realmLocal.All<KSystemUsers>().ToList().Take(1).SingleOrDefault();
                if (systemUser == null)
                {
                    return null;
                }
                // A stored Md5Password switches to hash comparison. The typed password is hashed
                // with GetMd5Hash, giving 32 lowercase hex characters, and compared by plain
                // string inequality, so the stored hash matches only if it is also lowercase. The
                // username comparison is exact and case-sensitive in both branches.
                if (!String.IsNullOrEmpty(systemUser.Md5Password))
                {
                    using (MD5 md5Hash = MD5.Create())
                    {
                        string hashFromInput = GetMd5Hash(md5Hash, password);

                        if (systemUser.LoginUserName != username || hashFromInput != systemUser.Md5Password)
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    // With no stored hash, the typed password is compared directly with
                    // LoginUserPassword. ResetMd5Password clears the hash and so sends every later
                    // login down this branch.
                    if (systemUser.LoginUserName != username || systemUser.LoginUserPassword != password)
                    {
                        return null;
                    }
                }
            }
            else
            {
                // Change true reuses the stored user without any credential check. The null test
                // below still returns null when the user table is empty.
                systemUser = realmLocal.All<KSystemUsers>().ToList().Take(1).SingleOrDefault();
            }

            if (systemUser == null)
            {
                return null;
            }

            // Employee, territory and sales force are chained: each lookup keys on the record
            // found before it and takes the first match. These three lookups sit outside any try.
            // A missing record anywhere in the chain therefore ends in a NullReferenceException
            // instead of a null return, at the latest when the SesionModel below reads its fields.
            KEmployee employee = realmLocal.All<KEmployee>().ToList()
                .Where(s => s.EmployeeId == systemUser.EmployeeId).Take(1).SingleOrDefault();

            KTerritory territory = realmLocal.All<KTerritory>().ToList()
                .Where(s => s.EmployeeId == employee.EmployeeId).Take(1).SingleOrDefault();

            KSalesForce salesforce = realmLocal.All<KSalesForce>().ToList()
                .Where(s => s.SalesForceId == territory.SalesForceId).Take(1).SingleOrDefault();

            KCycle cycle = null;
            // Today's date at midnight, used for the inclusive range tests on both cycle and cycle
            // week. Because its time part is zero, a cycle whose end carries today's date with any
            // clock time still contains dt.
            DateTime dt = DateTime.Now.Date;

            try
            {
                // The sales-force filter runs in the Realm query. After ToList, start and end are
                // converted with ToSafeDateTime2 in memory and tested against dt. If two cycles
                // both contain today, SingleOrDefault throws and the empty catch leaves cycle
                // null. The session then gets cycle id 0 with an empty name and description.
                cycle = realmLocal.All<KCycle>()
                    .Where(d => d.SalesForceId == territory.SalesForceId)
                    .ToList()
                    .Select(s => new { s, ColumnAASafe = s.StartDate.ToSafeDateTime2(), ColumnBSafe = s.EndDate.ToSafeDateTime2() })
                    .Where(s => dt >= s.ColumnAASafe && dt <= s.ColumnBSafe)
                    .Select(s => s.s)
                    .SingleOrDefault();

            }
            catch
            {
            }


            // The login-info record supplies ServiceId and LastTimeZone below. SingleOrDefault
            // throws here if more than one login record exists, and a missing record leads to a
            // NullReferenceException when userInfo is read. Neither case is caught.
            KLoginInfo userInfo = realmLocal.All<KLoginInfo>().SingleOrDefault();

            BRuleModel TypeNamemode = null;
            BRuleModel MaxEnable = null;
            BRuleModel GpsSave = null;
            BRuleModel ToUpperCaseRule = null;
            BRuleModel CCScheduleRules = null;
            BRuleModel DaysToReceiptSamples = null;
            BRuleModel DaysToEditSaveInApi = null;
            BRuleModel EnableVirtualCall = null;
            BRuleModel ValidationDoesNotEditValueRule = null;

            // The nine rule lookups share one try block, so an exception in any of them leaves
            // that rule and every later one null, while earlier ones keep their results. For
            // example, a throw on the GpsSave lookup also leaves ToUpperCaseRule through
            // ValidationDoesNotEditValueRule null, and their session fields fall back to false or
            // 0. The id strings are fixed keys, passed through as they are.
            try
            {
                TypeNamemode = GetSystemRuleById("0f6335fe-889a-43b3-a6b0-a65bb90e8093", otherRealm);
                MaxEnable = GetSystemRuleById("49a1dd55-3902-4c54-82c3-cf6ed4596ad2", otherRealm);
                GpsSave = GetSystemRuleById("de303d0c-6320-410b-bf8a-fd5883e95c88", otherRealm);
                ToUpperCaseRule = GetSystemRuleById("d24408ca-62d3-424f-b98f-e6e664517877", otherRealm);
                CCScheduleRules = GetSystemRuleById("57884a25-99e1-4cf0-ad91-81ca7b083f6b", otherRealm);
                DaysToReceiptSamples = GetSystemRuleById("b6bde11d-dbd7-48e1-b814-888a680aa8c5", otherRealm);
                DaysToEditSaveInApi = GetSystemRuleById("b271c6b9-4bda-48d3-aef2-ad7b0449bbd7", otherRealm);
                EnableVirtualCall = GetSystemRuleById("08a1baef-ae47-4cc5-852f-0c1d23423a9d", otherRealm);
                ValidationDoesNotEditValueRule = GetSystemRuleById("73661fc9-ed2b-46f0-8ec6-82179fa2629c", otherRealm);
            }
            catch
            {
            }

            // CycleStartDate keeps only the date part of the stored start. CycleEndDate below goes
            // through ToSafeDateTime2 and keeps whatever time it carries.
            DateTime? dt2 = null;
            if (cycle != null)
            {
                dt2 = cycle.StartDate.Value.Date;
            }

            // Flag rules become true only for a Value of exactly 1: a rule stored with 2 or 0
            // reads as false, and so does a missing rule. CustomerNameType and
            // DayNumbersToReceiptSamples copy the numeric Value and default to 0. SaveInApiOnline
            // is taken from the DaysToEditSaveInApi rule. A null VirtualDescription on the
            // territory becomes "-".
            SesionModel res = new SesionModel()
            {
                TerritoryID = territory.TerritoryId,
                CycleID = cycle != null ? cycle.CycleId : 0,
                CycleName = cycle != null ? cycle.Name : string.Empty,
                CycleDesc = cycle != null ? cycle.Description : string.Empty,
                CycleStartDate = dt2,
                CycleEndDate = cycle != null ? cycle.EndDate.ToSafeDateTime2() : null,
                SalesForceId = salesforce.SalesForceId,
                SalesForceDesc = salesforce.Description,
                SalesForceType = salesforce.ExternalId1,
                EmployeeID = employee.EmployeeId,
                TerritoryDesc = territory.Name,
                CustomerNameType = TypeNamemode != null ? TypeNamemode.Value : 0,
                Service = userInfo.ServiceId,
                ExternalId2 = territory.ExternalId2,
                SaveInApiOnline = DaysToEditSaveInApi != null && DaysToEditSaveInApi.Value == 1,
                CCSchedule = CCScheduleRules!= null && CCScheduleRules.Value == 1,
                SaveGpsInfo = GpsSave != null && GpsSave.Value == 1,
                TextInputUpperCaseRule = ToUpperCaseRule != null && ToUpperCaseRule.Value == 1,
                DayNumbersToReceiptSamples = DaysToReceiptSamples != null ? DaysToReceiptSamples.Value : 0,
                EnableVirtualCall = EnableVirtualCall != null && EnableVirtualCall.Value == 1,
                ValidationDoesNotEditValue = ValidationDoesNotEditValueRule != null && ValidationDoesNotEditValueRule.Value == 1,
                TerritoryDescriptionForVc = territory.VirtualDescription != null ? territory.VirtualDescription : "-"
            };

            // Only when a cycle was found, the week containing today is located with the same
            // in-memory inclusive test. Overlapping weeks make SingleOrDefault throw, which the
            // catch absorbs. With no match or a throw, CycleWeekStart and CycleWeekEnd stay unset.
            if (cycle != null)
            {
                try
                {
                    KCycleWeek currentWeek = realmLocal.All<KCycleWeek>().Where(d => d.CycleId == cycle.CycleId)
                        .ToList().Select(s => new { s, ColumnASafe = s.StartDate.ToSafeDateTime2(), ColumnBSafe = s.EndDate.ToSafeDateTime2() })
                        .Where(s => dt >= s.ColumnASafe && dt <= s.ColumnBSafe).Select(cw => cw.s).SingleOrDefault();

                    if (currentWeek != null)
                    {
                        res.CycleWeekStart = currentWeek.StartDate.ToSafeDateTime2();
                        res.CycleWeekEnd = currentWeek.EndDate.ToSafeDateTime2();
                    }
                }
                catch
                {
                    // En caso de que no se encuentre una semana de ciclo, no se guarda el nro de semana en la sesión
                }
            }

            // A MaxEnable value above 0 becomes the limit for both saved customers and saved
            // events. The counts of records still marked Uploaded false are stored beside it. The
            // latest synchronization entry is read first. With no history, SingleOrDefault returns
            // null, reading SynchronizationDatetime throws, and the catch skips both counts while
            // the two limits stay set.
            if (MaxEnable != null && MaxEnable.Value > 0)
            {
                try
                {
                    res.MaxEnableSaveCustomers = MaxEnable.Value;
                    res.MaxEnableSaveEvents = MaxEnable.Value;

                    DateTimeOffset? dto = realmLocal.All<KSynchronizationHistory>()
                        .OrderByDescending(o => o.SynchronizationDatetime).ToList().Take(1).SingleOrDefault().SynchronizationDatetime;

                    // Both counts run on the Realm query itself, without loading the records into
                    // a list.
                    int EventCount = realmLocal.All<KEvent>().Where(s => s.Uploaded == false).Count();
                    res.CountSavedEvents = EventCount;
                    int CustomerCount = realmLocal.All<KCustomer>().Where(s => s.Uploaded == false).Count();
                    res.CountSavedCustomers = CustomerCount;
                }
                catch
                {
                }
            }

            // Rule configurations for this sales force and territory are built from the same realm
            // instance. Active territory exceptions override configured values there (see
            // GetSystemRules).
            res.SysmteRulesConfig = GetSystemRules(res.SalesForceId, realmLocal, res.TerritoryID);

            // With ForceTimeZone on, a device zone whose display name differs from the one saved
            // at the last session sets the global ForceRefreshDates flag. This method only sets
            // the flag and does not clear it.
            if (Global.Default.ForceTimeZone)
            {
                if (Global.Default.LocalZone.DisplayName != userInfo.LastTimeZone)
                {
                    Global.Default.ForceRefreshDates = true;
                }
            }

            // The current zone name is saved when none is stored yet (a first session, or after
            // ResetTimeZone) or when a refresh is forced. The next session's comparison above then
            // runs against this device zone.
            if (String.IsNullOrEmpty(userInfo.LastTimeZone) || Global.Default.ForceRefreshDates)
            {
                realmLocal.Write(() =>
                {
                    // The login record is read again inside the write. SingleOrDefault throws if
                    // there are several records, and a missing record makes the assignment throw.
                    var pd = realmLocal.All<KLoginInfo>().SingleOrDefault();
                    pd.LastTimeZone = Global.Default.LocalZone.DisplayName;
                    realmLocal.Add(pd, update: true);
                });
            }

            return res;
        }

        /// <summary>
        /// Returns the sales force of the only territory. SingleOrDefault throws when more than one
        /// territory is stored, and an empty table gives a NullReferenceException.
        /// </summary>
        public int GetSalesForce()
        {
            var territory = _realm.All<KTerritory>().SingleOrDefault();
            return territory.SalesForceId;
        }

        /// <summary>
        /// The four name parts are turned into empty strings when null or empty; the other fields
        /// are copied as stored and may be null. Returns null when no employee is found.
        /// </summary>
        public EmployeeModel GetEmployeeObject(int EmployeeID)
        {
            KEmployee record = null;

            if (EmployeeID > 0)
            {
                // With a positive id, SingleOrDefault returns null for an unknown id and throws if
                // two employees share it.
                record = _realm.All<KEmployee>()
                    .Where(e => e.EmployeeId == EmployeeID).SingleOrDefault();
            }
            else
            {
                // Zero or a negative id takes the first employee in storage order, and duplicates
                // are tolerated.
                record = _realm.All<KEmployee>().ToList().Take(1).SingleOrDefault();
            }

            if (record != null)
            {
                return new EmployeeModel()
                {
                    Name1 = !String.IsNullOrEmpty(record.FirstName) ? record.FirstName : string.Empty,
                    Name2 = !String.IsNullOrEmpty(record.MiddleName) ? record.MiddleName : string.Empty,
                    Name3 = !String.IsNullOrEmpty(record.LastName1) ? record.LastName1 : string.Empty,
                    Name4 = !String.IsNullOrEmpty(record.LastName2) ? record.LastName2 : string.Empty,
                    Alias = record.Title,
                    Email1 = record.Email1,
                    Email2 = record.Email2,
                    Phone1 = record.Phone1,
                    Photo = record.Photo,
                    ID = record.EmployeeId,
                    Gender = record.Gender,
                    Phone2 = record.Phone2
                };
            }
            else
            {
                return null;
            }
        }

        public void SaveEmployeePhoto(byte[] photo)
        {
        }

        /// <summary>
        /// Only Alias (stored as Title), Email2, Phone2 and Photo are copied from the model; names,
        /// Email1 and Phone1 keep their stored values. Both update stamps are set to now and
        /// Uploaded is cleared. If model.ID matches no employee, the transaction is disposed
        /// without a commit, which rolls it back, so nothing is written.
        /// </summary>
        public void SaveEmployee(EmployeeModel model)
        {
            using (var transaction = _realm.BeginWrite())
            {
                KEmployee record =
                    _realm.All<KEmployee>().Where(d => d.EmployeeId == model.ID).SingleOrDefault();

                if (record != null)
                {
                    record.Title = model.Alias;
                    record.Email2 = model.Email2;
                    record.Phone2 = model.Phone2;
                    record.Photo = model.Photo;
                    record.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                    record.LastUpdated = DateTime.Now.ToTimeOffset();
                    record.Uploaded = false;
                    _realm.Add(record, update: true);

                    //Guardar registros de actualizacion
                    string entity = Constants.SYNC_GUARDAR_VALORES_USUARIO;
                    // The log entry, keyed by the employee id, is added in the same transaction so
                    // that the employee change and its log commit together or not at all.
                    var tmpEntityLog = this.CreateEntityLog(entity, string.Empty, record.EmployeeId.ToString());
                    _realm.Add(tmpEntityLog);

                    transaction.Commit();
                }
            }
        }

        #region LoginInfo

        /// <summary>
        /// RememberMe starts as false, so a usable object comes back even when no login record
        /// exists. The stored offset date is converted to the device's local clock time.
        /// </summary>
        public LoginInfo GetLoginInfoObject()
        {
            LoginInfo loginInfo = new LoginInfo();
            loginInfo.RememberMe = false;

            if (_realm.All<KLoginInfo>().Any())
            {
                // Any() already handled the empty case, so SingleOrDefault here throws only when
                // more than one login record exists.
                KLoginInfo objRealm = _realm.All<KLoginInfo>().SingleOrDefault();
                loginInfo.LastLoginDate = objRealm.LastLoginDate.LocalDateTime;
                loginInfo.User = objRealm.User;
                loginInfo.Pass = objRealm.Pass;
                loginInfo.RememberMe = objRealm.RememberMe;
                loginInfo.ServiceId = objRealm.ServiceId;
            }
            return loginInfo;
        }

        /// <summary>
        /// Updates the single login record in place or, when none exists, creates one.
        /// LastLoginDate is cast to DateTimeOffset on both paths.
        /// </summary>
        public void SaveLoginInfoObject(LoginInfo loginInfo)
        {
            if (_realm.All<KLoginInfo>().Any())
            {
                var val = _realm.All<KLoginInfo>().SingleOrDefault();
                if (val != null)
                {
                    // Only the four login fields are overwritten; the record keeps its Id,
                    // ServiceId and LastTimeZone, so a later ServiceId in the model is not stored.
                    _realm.Write(() => {
                        val.LastLoginDate = (DateTimeOffset)loginInfo.LastLoginDate;
                        val.RememberMe = loginInfo.RememberMe;
                        val.User = loginInfo.User;
                        val.Pass = loginInfo.Pass;
                    });
                }

            }
            else
            {
                // A fresh GUID string becomes the record key, and ServiceId is stored only on this
                // path.
                this._realm.Write(() => {
                    KLoginInfo objRealm = new KLoginInfo();
                    objRealm.Id = Guid.NewGuid().ToString();
                    objRealm.LastLoginDate = (DateTimeOffset)loginInfo.LastLoginDate;
                    objRealm.RememberMe = loginInfo.RememberMe;
                    objRealm.User = loginInfo.User;
                    objRealm.Pass = loginInfo.Pass;
                    objRealm.ServiceId = loginInfo.ServiceId;
                    _realm.Add(objRealm);
                });
            }
        }
        #endregion

        #region Messages

        /// <summary>
        /// Returns entries that carry only an id. User messages fill ID and system messages fill
        /// MessageId, so the list length is the sum of both match counts. noRead false keeps only
        /// messages without a ReadDate. True and null both fall through to a self-comparison on
        /// ReadDate instead of a read-state test.
        /// </summary>
        public List<MessageModel> GetAllMessages(bool? noRead = null)
        {
            List<MessageModel> res = new List<MessageModel>();

            Expression<Func<KMessage, bool>> whereStatus;
            if (noRead != null)
            {
                if (noRead.Value == false)
                {
                    whereStatus = s => s.ReadDate == default(DateTimeOffset?);
                }
                else
                {
                    whereStatus = q => q.ReadDate == q.ReadDate;
                }
            }
            else
            {
                whereStatus = q => q.ReadDate == q.ReadDate;
            }
            Expression<Func<KMessage, bool>> whereDates;
            // With a cycle start in the session, user messages must have been sent between cycle
            // start and end, both inclusive. The predicate reads Global.Default.Sesion when the
            // query runs. Without a cycle start, the filter is MessageId != 0, which passes every
            // message with a nonzero id.
            if (Global.Default.Sesion.CycleStartDate != null)
            {
                whereDates = q => (q.SendDate >= Global.Default.Sesion.CycleStartDate) && (q.SendDate <= Global.Default.Sesion.CycleEndDate);
            }
            else
            {
                whereDates = q => q.MessageId != 0;
            }

            // Status "DELE" marks a message removed by DeleteMessage, so soft-deleted messages
            // drop out here before the read-state and date filters.
            List<KMessage> recordsMessage = this._realm
                .All<KMessage>().Where(s => s.Status != "DELE").Where(whereStatus).Where(whereDates)
                .ToList();

            if (recordsMessage.Count > 0)
            {
                foreach (var item in recordsMessage)
                {
                    res.Add(new MessageModel()
                    {
                        ID = item.MessageId
                    });
                }
            }

            // System messages get only the read-state filter; no deleted-status or cycle-date
            // filter applies to them.
            Expression<Func<KSystemMessage, bool>> whereSystemStatus;
            if (noRead != null)
            {
                if (noRead.Value == false)
                {
                    whereSystemStatus = s => s.ReadDate == default(DateTimeOffset?);
                }
                else
                {
                    whereSystemStatus = q => q.ReadDate == q.ReadDate;
                }
            }
            else
            {
                whereSystemStatus = q => q.ReadDate == q.ReadDate;
            }

            List<KSystemMessage> recordsSystemMessage = this._realm
                .All<KSystemMessage>().Where(whereSystemStatus)
                .ToList();

            if (recordsSystemMessage.Count > 0)
            {
                foreach (var item in recordsSystemMessage)
                {
                    res.Add(new MessageModel()
                    {
                        MessageId = item.SystemMessageId
                    });
                }
            }

            return res;
        }

        /// <summary>
        /// filter.Status "NR" keeps unread messages and "R" keeps read ones; any other value keeps
        /// messages that have a ReceiveSystemUserId. filter.Desc chooses the direction of the
        /// optional sort, and MessageSortEnum.None keeps the order in which the query returned the
        /// records.
        /// </summary>
        public List<MessageModel> GetAllMessages2(MessageModel filter, MessageSortEnum sort = MessageSortEnum.None)
        {

            List<MessageModel> res = new List<MessageModel>();
            bool desc = filter.Desc;

            Expression<Func<KMessage, bool>> whereStatus;
            if (filter.Status == "NR")
            {
                whereStatus = s => s.ReadDate == default(DateTimeOffset?);
            }
            else if (filter.Status == "R")
            {
                whereStatus = s => s.ReadDate != default(DateTimeOffset?);
            }
            else
            {
                whereStatus = q => q.ReceiveSystemUserId != null;
            }

            Expression<Func<KMessage, bool>> whereDates;
            if (Global.Default.Sesion.CycleStartDate != null)
            {
                whereDates = q => (q.SendDate >= Global.Default.Sesion.CycleStartDate) && (q.SendDate <= Global.Default.Sesion.CycleEndDate);
            }
            else
            {
                whereDates = q => q.MessageId != 0;
            }

            List<KMessage> recordsMessage = this._realm
                .All<KMessage>().Where(s=>s.Status != "DELE").Where(whereStatus).Where(whereDates)
                .ToList();

            // Both catalogs are fetched once per call, and only when there are messages; each
            // message is then matched against them in memory. An unknown code gives an empty
            // description. SingleOrDefault throws if a catalog holds the same code twice, and that
            // is not caught.
            if (recordsMessage.Count > 0)
            {
                var records_tmp_0 = this.GetSystemCatalogs("ESMX", null).Where(s => s.CatalogRole == "message_priority").ToList();

                var records_tmp_1 = this.GetUserCatalogs("ESMX").Where(a => a.CatalogRole == "message_type").ToList();
                foreach (var item in recordsMessage)
                {
                    string item_0_ = "";
                    string item_1_ = "";


                    var item_0 = records_tmp_0.Where(a => a.Code == item.Priority).SingleOrDefault();
                    if (item_0 != null)
                    {
                        item_0_ = item_0.Description;
                    }

                    var item_1 = records_tmp_1.Where(a => a.Code == item.Type).SingleOrDefault();
                    if (item_1 != null)
                    {
                        item_1_ = item_1.Description;
                    }

                    // Priority keeps the raw code and PriorityDescription carries its text;
                    // GetMessageById puts the text into Priority instead.
                    res.Add(new MessageModel()
                    {
                        ID = item.MessageId,
                        SendDate = item.SendDate.ToSafeDateTime2(),
                        Content = item.Content,
                        Priority = item.Priority,
                        PriorityDescription = item_0_,
                        Status = item.Status,
                        Subject = item.Subject,
                        Type = item_1_,
                        ReadDate = item.ReadDate.ToSafeDateTime2(),
                    });

                }
            }


            // Sorting is applied to the built models. For example, sort Send with Desc true puts
            // the newest SendDate first. In ascending order, null SendDate or ReadDate values come
            // before any date, as the default comparer for nullable values orders them.
            switch (sort)
            {
                case MessageSortEnum.Title:
                    if (!desc)
                    {
                        res = res.OrderBy(o => o.Subject).ToList();
                    }
                    else
                    {
                        res = res.OrderByDescending(o => o.Subject).ToList();
                    }
                    break;
                case MessageSortEnum.Send:
                    if (!desc)
                    {
                        res = res.OrderBy(o => o.SendDate).ToList();
                    }
                    else
                    {
                        res = res.OrderByDescending(o => o.SendDate).ToList();
                    }
                    break;
                case MessageSortEnum.Read:
                    if (!desc)
                    {
                        res = res.OrderBy(o => o.ReadDate).ToList();
                    }
                    else
                    {
                        res = res.OrderByDescending(o => o.ReadDate).ToList();
                    }
                    break;

            }

            return res;
        }

        /// <summary>
        /// Looks up one message by id without the deleted-status filter, so a soft-deleted message
        /// is still returned. The priority description goes into Priority, while
        /// PriorityDescription and ReadDate stay unset. The type code becomes its description or an
        /// empty string. Returns null when the id is unknown.
        /// </summary>
        public MessageModel GetMessageById(int MessageId)
        {
            KMessage msg =
            this._realm.All<KMessage>().Where(s => s.MessageId == MessageId).SingleOrDefault();

            if (msg != null)
            {
                    var records_tmp_0 = this.GetSystemCatalogs("ESMX", null).Where(s => s.CatalogRole == "message_priority").ToList();

                    var records_tmp_1 = this.GetUserCatalogs("ESMX").Where(a => a.CatalogRole == "message_type").ToList();

                var PriorityDescription = "";
                var item_1_ = "";

                var priorityRecord = records_tmp_0.Where(a => a.Code == msg.Priority).SingleOrDefault();
                if (priorityRecord != null)
                {
                    PriorityDescription = priorityRecord.Description;
                }

                var item_1 = records_tmp_1.Where(a => a.Code == msg.Type).SingleOrDefault();
                if (item_1 != null)
                {
                    item_1_ = item_1.Description;
                }

                return new MessageModel()
                {
                    ID = msg.MessageId,
                    SendDate = msg.SendDate.ToSafeDateTime2(),
                    Content = msg.Content,
                    Priority = PriorityDescription,
                    Status = msg.Status,
                    Subject = msg.Subject,
                    Type = item_1_
                };
            }


            return null;
        }

        /// <summary>
        /// Read true stamps ReadDate with the current time; false sets it to null, which marks the
        /// message unread again for the "NR" filters. The message is flagged for upload, and a
        /// SYNC_LEER_MENSAJE log entry is added in the same transaction. The result is true whether
        /// or not the id matched, and an unknown id commits nothing.
        /// </summary>
        public bool SaveStatusMessage(int MessageId, bool Read)
        {
            using (var transaction = _realm.BeginWrite())
            {
                KMessage msg =
                    this._realm.All<KMessage>().Where(s => s.MessageId == MessageId).SingleOrDefault();

                if (msg != null)
                {
                    DateTime? dt = null;
                    if (Read)
                    {
                        dt = DateTime.Now;
                    }

                    msg.ReadDate = dt;
                    msg.LastUpdated = DateTime.Now.ToTimeOffset();
                    msg.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                    msg.Uploaded = false;
                    _realm.Add(msg, update: true);


                    //Guardar registros de actualizacion
                    string entity = Constants.SYNC_LEER_MENSAJE;
                    var tmpEntityLog = this.CreateEntityLog(entity, string.Empty, msg.MessageId.ToString());
                    _realm.Add(tmpEntityLog);

                    transaction.Commit();
                }
            }
            return true;
        }

        /// <summary>
        /// Soft delete: Status becomes "DELE", which the message lists exclude, and ReadDate is set
        /// to now. The change is flagged for upload and logged under the same SYNC_LEER_MENSAJE key
        /// used for reading. Returns true even when no message matches, in which case nothing is
        /// committed.
        /// </summary>
        public bool DeleteMessage(int MessageId)
        {
            using (var transaction = _realm.BeginWrite())
            {
                KMessage msg =
                    this._realm.All<KMessage>().Where(s => s.MessageId == MessageId).SingleOrDefault();

                if (msg != null)
                {
                    msg.ReadDate = DateTime.Now.ToTimeOffset();
                    msg.LastUpdated = DateTime.Now.ToTimeOffset();
                    msg.Status = "DELE";
                    msg.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                    msg.Uploaded = false;
                    _realm.Add(msg, update: true);


                    //Guardar registros de actualizacion
                    string entity = Constants.SYNC_LEER_MENSAJE;
                    var tmpEntityLog = this.CreateEntityLog(entity, string.Empty, msg.MessageId.ToString());
                    _realm.Add(tmpEntityLog);

                    transaction.Commit();
                }
            }
            return true;
        }

        #endregion Messages

        #region ModuleRules

        /// <summary>
        /// Returns the module visibility rules at hierarchy level "REP" for the session's sales
        /// force. With otherRealm, a separate instance opened from config is read, as in
        /// GetSesionObject, but the sales force still comes from Global.Default.Sesion.
        /// </summary>
        public List<ModuleRulesModel> GetModuleRules(bool otherRealm = false)
        {
            Realm realmLocal = _realm;
            if (otherRealm)
            {
                realmLocal = Realm.GetInstance(config);
            }
            List<KModuleRules> records =
                realmLocal.All<KModuleRules>().Where(s => s.HierarchyLevel == "REP" && s.SalesForceId == Global.Default.Sesion.SalesForceId).ToList();

            List<ModuleRulesModel> res = new List<ModuleRulesModel>();

            foreach (var record in records)
            {
                res.Add(new ModuleRulesModel() { ModuleCode = record.ModuleCode, Visible = record.Visible });
            }

            return res;
        }
        #endregion ModuleRules

        #region Crm

        /// <summary>
        /// The list is cached in Global.Default.CrmConfigModel, and a non-empty cache is returned
        /// as is, so a later change of sales force in the session does not refresh it here. Rows
        /// match the session's sales force or have no sales force at all. An empty result is stored
        /// too, but because only a non-empty cache short-circuits, the next call queries again.
        /// </summary>
        public List<CrmConfigModel> GetCrmRules()
        {
            if (Global.Default.CrmConfigModel != null && Global.Default.CrmConfigModel.Count > 0)
            {
                return Global.Default.CrmConfigModel;
            }

            List<KCrmConfig> records =
            _realm.All<KCrmConfig>().Where(s => s.SalesForceId == Global.Default.Sesion.SalesForceId || s.SalesForceId == null).ToList();

            List<CrmConfigModel> res = new List<CrmConfigModel>();

            foreach (var record in records)
            {
                res.Add(new CrmConfigModel()
                {
                    CrmSection = record.CrmSection,
                    CrmField = record.CrmField,
                    CustomerType = record.CustomerType,
                    SalesForceId = record.SalesForceId,
                    Label = record.Label,
                    Visible = record.Visible,
                    Editable = record.Editable,
                    Required = record.Required,
                    RequiredMessage = record.RequiredMessage,
                    Sort = record.Sort,
                    CrmType = record.CrmType,
                    CustomerRegistration = record.CustomerRegistration,
                    ValidationType = record.ValidationType,
                    DataField = record.DataField,
                    DataModel = record.DataModel
                });
            }

            Global.Default.CrmConfigModel = res;
            return res;
        }
        #endregion Crm

        #region Calendar

        /// <summary>
        /// Finds the planning day for date in the session's cycle. An exact match compares the full
        /// DateTime, time of day included, against each day converted with ToSafeDateTime2.
        /// Otherwise the latest planned day on or before date is used: a date between planned days
        /// 5 and 6 returns day 5. Returns null when the cycle has no planned days or all of them
        /// fall after date.
        /// </summary>
        public CycleInfoModel GetCycleInfo(DateTime date)
        {
            date.Add(new TimeSpan(23, 59, 59));

            // Days are loaded and converted in memory, so both comparisons below use the
            // ToSafeDateTime2 values.
            var allCylcDays = _realm.All<KCycleDayPlanning>().Where(s => s.CycleId == Global.Default.Sesion.CycleID).ToList()
                .Select(s => new
                {
                    s,
                    ColumnAASafe = s.Date.ToSafeDateTime2()
                }).ToList();

            if (allCylcDays != null && allCylcDays.Count > 0)
            {
                var dd1 = allCylcDays.Where(s => s.ColumnAASafe == date).Take(1).SingleOrDefault();
                if (dd1 != null)
                {
                    // EffectiveDays comes from the matching cycle record. A missing cycle or a
                    // null EffectiveDays throws here, and that is not caught.
                    int iCycle = dd1.s.CycleId;
                    var cycle = _realm.All<KCycle>().Where(s => s.CycleId == iCycle).SingleOrDefault();
                    return new CycleInfoModel()
                    {
                        DayNum = dd1.s.DayNo,
                        Id = dd1.s.CycleId,
                        Date = dd1.ColumnAASafe,
                        EffectiveDays = cycle.EffectiveDays.Value,
                    };
                }
                else
                {
                    // Ordering the earlier days descending and taking one gives the nearest
                    // preceding planned day.
                    var tmp1 = allCylcDays.Where(s => s.ColumnAASafe <= date).OrderByDescending(s => s.ColumnAASafe).Take(1).SingleOrDefault();
                    if (tmp1 == null)
                        return null;
                    int iCycle = tmp1.s.CycleId;
                    var cycle = this._realm.All<KCycle>().Where(s => s.CycleId == iCycle).SingleOrDefault();
                    return new CycleInfoModel()
                    {
                        DayNum = tmp1.s.DayNo,
                        Id = tmp1.s.CycleId,
                        Date = tmp1.ColumnAASafe,
                        EffectiveDays = cycle.EffectiveDays.Value,
                    };
                }
            }

            return null;
        }
        #endregion Calendar

        #region Links
        /// <summary>
        /// Lists the links configured for the session's sales force, mapping Label to Text and Link
        /// to Url.
        /// </summary>
        public List<LinksModel> GetLinksModels()
        {
            List<KLinksApps> records =
                _realm.All<KLinksApps>().Where(s => s.SalesForceId == Global.Default.Sesion.SalesForceId).ToList();

            List<LinksModel> res = new List<LinksModel>();

            foreach (var record in records)
            {
                res.Add(new LinksModel() { Text = record.Label, Url = record.Link });
            }

            return res;
        }
        #endregion

        #region SessionEntity

        /// <summary>
        /// An empty Type returns the first stored session entity in query order. Any other Type
        /// returns the entity of that type, and SingleOrDefault throws if two share it. Both paths
        /// return null when nothing matches.
        /// </summary>
        public SessionEntity GetSessionEntity(string Type = "")
        {
            if (Type == "")
            {
                List<KSessionEntity> records =
                _realm.All<KSessionEntity>().ToList();
                if (records.Count > 0)
                {
                    return new SessionEntity()
                    {
                        Content = records[0].Content,
                        Timestamp = records[0].Timestamp.ToSafeDateTime2(),
                        Type = records[0].Type
                    };
                }
                else
                {
                    return null;
                }
            }
            else
            {
                KSessionEntity val =
                    this._realm.All<KSessionEntity>().Where(s => s.Type == Type).SingleOrDefault();

                if (val != null)
                {
                    return new SessionEntity()
                    {
                        Content = val.Content,
                        Timestamp = val.Timestamp.ToSafeDateTime2(),
                        Type = val.Type
                    };
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Removes every stored session entity in one transaction, whatever its Type.
        /// </summary>
        public void CleanSessionEntity()
        {
            using (var transaction = _realm.BeginWrite())
            {
                _realm.RemoveAll<KSessionEntity>();
                transaction.Commit();
            }
        }
        #endregion SessionEntity

        #region SystemMessage
        /// <summary>
        /// A known id is marked read at the current time, or removed when delete is true. Returns
        /// true once the commit succeeds; exceptions are not caught.
        /// </summary>
        public bool SaveSystemMessage(MessageModel entity, bool delete = false)
        {
            bool bRes = false;
            using (var transaction = _realm.BeginWrite())
            {
                KSystemMessage msg =
                    this._realm.All<KSystemMessage>().Where(s => s.SystemMessageId == entity.MessageId).SingleOrDefault();

                DateTime dtNow = DateTime.Now;

                if (msg == null)
                {
                    // The incoming MessageId is used only for the lookup: the stored id is a fresh
                    // GUID, so saving the same new model twice creates two records. SendDate and
                    // both update stamps share one captured time, ReadDate starts null and
                    // Uploaded starts true.
                    KSystemMessage objRealm = new KSystemMessage()
                    {
                        SystemMessageId = Guid.NewGuid().ToString(),
                        Content = entity.Content,
                        Status = entity.Status,
                        Subject = entity.Subject,
                        Type = entity.Type,
                        ReceiveSystemUserId = entity.ReceiveSystemUserId,
                        Priority = entity.Priority,
                        ReadDate = null,
                        SendDate = dtNow.ToTimeOffset(),
                        ClientLastUpdated = dtNow.ToTimeOffset(),
                        LastUpdated = dtNow.ToTimeOffset(),
                        Uploaded = true
                    };
                    _realm.Add(objRealm);
                }
                else
                {
                    if (!delete)
                    {
                        msg.ReadDate = dtNow.ToTimeOffset();
                        _realm.Add(msg, update: true);
                    }
                    else
                    {
                        // Delete removes the record outright, unlike DeleteMessage, which only
                        // marks a user message with "DELE".
                        _realm.Remove(msg);
                    }
                }
                transaction.Commit();
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Filters and sorts system messages like GetAllMessages2 does for user messages, with one
        /// difference in the status default: any status other than "NR" or "R" keeps messages with
        /// no ReceiveSystemUserId, the reverse of the user-message default. Entries carry the
        /// string MessageId, and no cycle-date or deleted-status filter applies.
        /// </summary>
        public List<MessageModel> GetSystemMessages(MessageModel filter, MessageSortEnum sort = MessageSortEnum.None)
        {
            bool desc = filter.Desc;
            List<MessageModel> respuesta = new List<MessageModel>();

            Expression<Func<KSystemMessage, bool>> whereStatus;
            if (filter.Status == "NR")
            {
                whereStatus = s => s.ReadDate == default(DateTimeOffset?);
            }
            else if (filter.Status == "R")
            {
                whereStatus = s => s.ReadDate != default(DateTimeOffset?);
            }
            else
            {
                whereStatus = q => q.ReceiveSystemUserId == null;
            }

            List<KSystemMessage> recordsMessage = this._realm
                .All<KSystemMessage>().Where(whereStatus)
                .ToList();

            if (recordsMessage.Count > 0)
            {
                var records_tmp_0 = this.GetSystemCatalogs("ESMX", null).Where(s => s.CatalogRole == "message_priority").ToList();

                var records_tmp_1 = this.GetUserCatalogs("ESMX").Where(a => a.CatalogRole == "message_type").ToList();

                foreach (var item in recordsMessage)
                {

                    string item_0_ = "";
                    string item_1_ = "";

                    var item_0 = records_tmp_0.Where(a => a.Code == item.Priority).SingleOrDefault();
                    if (item_0 != null)
                    {
                        item_0_ = item_0.Description;
                    }

                    var item_1 = records_tmp_1.Where(a => a.Code == item.Type).SingleOrDefault();
                    if (item_1 != null)
                    {
                        item_1_ = item_1.Description;
                    }
                    else
                    {
                        // A type code missing from the catalog is shown as the raw code, where
                        // user messages would show an empty string.
                        item_1_ = item.Type;
                    }

                    respuesta.Add(new MessageModel()
                    {
                        MessageId = item.SystemMessageId,
                        SendDate = item.SendDate.ToSafeDateTime2(),
                        Content = item.Content,
                        Priority = item.Priority,
                        PriorityDescription = item_0_,
                        Status = item.Status,
                        Subject = item.Subject,
                        Type = item_1_,
                        ReadDate = item.ReadDate.ToSafeDateTime2()
                    });

                }
            }

            // Example: sort Title with Desc false orders by Subject using the default string
            // comparer, which follows the current culture.
            switch (sort)
            {
                case MessageSortEnum.Title:
                    if (!desc)
                    {
                        respuesta = respuesta.OrderBy(o => o.Subject).ToList();
                    }
                    else
                    {
                        respuesta = respuesta.OrderByDescending(o => o.Subject).ToList();
                    }
                    break;
                case MessageSortEnum.Send:
                    if (!desc)
                    {
                        respuesta = respuesta.OrderBy(o => o.SendDate).ToList();
                    }
                    else
                    {
                        respuesta = respuesta.OrderByDescending(o => o.SendDate).ToList();
                    }
                    break;
                case MessageSortEnum.Read:
                    if (!desc)
                    {
                        respuesta = respuesta.OrderBy(o => o.ReadDate).ToList();
                    }
                    else
                    {
                        respuesta = respuesta.OrderByDescending(o => o.ReadDate).ToList();
                    }
                    break;

            }

            return respuesta;
        }

        /// <summary>
        /// Applies the same read toggle as SaveStatusMessage, but for system messages: Uploaded is
        /// set true and no entity log is added, so the change is not flagged for upload. Returns
        /// true even for an unknown id.
        /// </summary>
        public bool SaveStatusSystemMessage(string MessageId, bool Read)
        {
            using (var transaction = _realm.BeginWrite())
            {
                KSystemMessage msg =
                    this._realm.All<KSystemMessage>().Where(s => s.SystemMessageId == MessageId).SingleOrDefault();

                if (msg != null)
                {
                    DateTime? dt = null;
                    if (Read)
                    {
                        dt = DateTime.Now;
                    }

                    msg.ReadDate = dt;
                    msg.LastUpdated = DateTime.Now.ToTimeOffset();
                    msg.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                    msg.Uploaded = true;
                    _realm.Add(msg, update: true);
                    transaction.Commit();
                }
            }
            return true;
        }
        #endregion SystemMessage

        #region AuthDefault

        /// <summary>
        /// Hashes input with GetMd5Hash and compares the result with hash while ignoring letter
        /// case, so an uppercase stored hash also matches. GetSesionObject makes its own
        /// case-sensitive comparison instead.
        /// </summary>
        private static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(md5Hash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Produces the 32-character lowercase hex MD5 of the UTF-8 bytes of input. The md5Hash
        /// instance is supplied, and disposed, by the caller. A null input makes the encoding step
        /// throw ArgumentNullException.
        /// </summary>
        private static string GetMd5Hash(MD5 md5Hash, string input)
        {

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // The "x2" format pads each byte to two lowercase digits: 10 becomes "0a" and 255
                // becomes "ff", so 16 bytes give 32 characters.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Clears the stored hash of the first system user, so GetSesionObject compares the plain
        /// LoginUserPassword from then on. Returns false, with nothing committed, when no user is
        /// stored.
        /// </summary>
        public bool ResetMd5Password()
        {
            using (var transaction = _realm.BeginWrite())
            {
                KSystemUsers systemUser = _realm.All<KSystemUsers>().ToList().Take(1).SingleOrDefault();

                if (systemUser != null)
                {
                    systemUser.Md5Password = null;
                    _realm.Add(systemUser, update: true);
                    transaction.Commit();
                    return true;
                }
            }

            return false;
        }
        #endregion AuthDefault


        #region SystemRules
        /// <summary>
        /// Builds one entry per rule configuration row: rules are joined with configs on
        /// SystemRuleId, keeping only configs for SalesForceId. An exception for the territory that
        /// is active now replaces the value when it has the same rule id and customer type. Active
        /// means created strictly before and expiring strictly after the current time. A config
        /// Value of 3 with a matching active exception of 7 yields 7, and after expiry 3 again. A
        /// null Value or SalesForceId on the chosen rows throws.
        /// </summary>
        public List<BRuleAndConfigModel> GetSystemRules(int SalesForceId, Realm realm, int terrirtoryID)
        {
            Realm realm_tmp = realm;
            List<BRuleAndConfigModel> res = new List<BRuleAndConfigModel>();

            List<KSystemRules> Rules = realm_tmp.All<KSystemRules>().ToList();
            List<KRuleConfig> Configs = realm_tmp.All<KRuleConfig>().ToList();
            List<KExceptionRules> Exceptions = realm_tmp.All<KExceptionRules>().ToList();

            var miExcept = realm_tmp.All<KExceptionRules>();

            var res2 = miExcept.Where(ex => ex.TerritoryId == (Int32?)terrirtoryID && ex.CreatedDatetime < DateTime.Now && ex.ExpirationDatetime > DateTime.Now).ToList();

            // The join and the sales-force filter run in memory on the fully loaded rule and
            // config lists.
            var res1 = Rules
                .Join(
                Configs,
                a => a.SystemRuleId,
                b => b.SystemRuleId,
                (a, b) => new { a, b })
                .Where(a => a.b.SalesForceId == SalesForceId)
                .Select(a => new { a.a, a.b })
                .ToList();

            foreach (var item in res1)
            {
                // Take(1) keeps the first matching exception when several overlap, so duplicates
                // do not throw.
                var result = res2.Where(e => e.SystemRuleId == item.b.SystemRuleId && e.CustomerType == item.b.CustomerType).Take(1).SingleOrDefault();

                res.Add(
                    new BRuleAndConfigModel()
                    {
                        ID = item.a.SystemRuleId,
                        CustomerType = item.b.CustomerType,
                        SalesForceId = item.b.SalesForceId.Value,
                        Value = result != null ? result.Value.Value : item.b.Value.Value
                    });
            }

            return res;
        }
        #endregion SystemRules

        #region SystemTime
        /// <summary>
        /// Clears LastTimeZone on the first login record, so the next GetSesionObject treats the
        /// zone as never saved and writes the current one. Returns false, committing nothing, when
        /// no login record exists.
        /// </summary>
        public bool ResetTimeZone()
        {
            using (var transaction = _realm.BeginWrite())
            {
                KLoginInfo loginfo = _realm.All<KLoginInfo>().ToList().Take(1).SingleOrDefault();

                if (loginfo != null)
                {
                    loginfo.LastTimeZone = null;
                    _realm.Add(loginfo, update: true);
                    transaction.Commit();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Without Reset, each selected validation event gets UtcCreatedDate, plus UtcAppliedDate
        /// when AppliedDate is set. The stored value is read as device-local time and converted to
        /// UTC. The selection is every event whose TimeZoneHour is null, or only the one matching
        /// EventId. With Reset, the same events have both UTC fields cleared. Records with a
        /// TimeZoneHour are left alone in both modes, and all changes commit in one transaction.
        /// </summary>
        public void RefreshValidationDates(string EventId = "", bool Reset = false)
        {
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KValidationEvent> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KValidationEvent>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KValidationEvent>().Where(s => s.ValidationEventId == EventId && s.TimeZoneHour == null);
                    }

                    DateTime dtUtc;

                    foreach (var ddt in implDates)
                    {
                        // Worked example: on a device at UTC-6, a created time of 10:00 local
                        // becomes 16:00 UTC. The result has DateTimeKind.Utc, so the cast to
                        // DateTimeOffset gives a zero offset.
                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.CreatedDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcCreatedDate = (DateTimeOffset?)dtUtc;
                        if (ddt.AppliedDate != null)
                        {
                            // AppliedDate is optional, so UtcAppliedDate keeps its previous value
                            // for events not yet applied.
                            dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.AppliedDate.Value.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                            ddt.UtcAppliedDate = (DateTimeOffset?)dtUtc;
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KValidationEvent>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KValidationEvent>().Where(s => s.ValidationEventId == EventId && s.TimeZoneHour == null);
                    }

                    // Reset selects the same records as the conversion branch, so it clears what a
                    // refresh with the same EventId would have set.
                    foreach (var ddt in implDates)
                    {
                        ddt.UtcAppliedDate = null;
                        ddt.UtcCreatedDate = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Para refrescar las externsiones de actividades extra
        /// </summary>
        internal void RefreshExtraActivityDates(string EventId = "", bool Reset = false)
        {
            // Extra activities follow the same pattern. CreatedDate, StartDate and EndDate are
            // converted on every selected record; StatusChangeDate and ValidatedDate only when
            // present. Reset clears all five UTC fields, and EventId matches ExtraActivityId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KExtraActivity> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KExtraActivity>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KExtraActivity>().Where(s => s.ExtraActivityId == EventId && s.TimeZoneHour == null);
                    }

                    DateTime dtUtc;

                    foreach (var ddt in implDates)
                    {
                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.CreatedDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcCreatedDate = (DateTimeOffset?)dtUtc;

                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.StartDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcStartDate = (DateTimeOffset?)dtUtc;

                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.EndDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcEndDate = (DateTimeOffset?)dtUtc;

                        if (ddt.StatusChangeDate != null)
                        {
                            dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.StatusChangeDate.Value.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                            ddt.UtcStatusChangeDate = (DateTimeOffset?)dtUtc;
                        }

                        if (ddt.ValidatedDate != null)
                        {
                            dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.ValidatedDate.Value.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                            ddt.UtcValidatedDate = (DateTimeOffset?)dtUtc;
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KExtraActivity>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KExtraActivity>().Where(s => s.ExtraActivityId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcCreatedDate = null;
                        ddt.UtcStartDate = null;
                        ddt.UtcEndDate = null;
                        ddt.UtcStatusChangeDate = null;
                        ddt.UtcValidatedDate = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshShipmentsDates(string EventId = "", bool Reset = false)
        {
            // Shipments: ShipmentDate and StatusChangeDate are converted on each selected record,
            // and ReceptionDate only when it is set. Reset clears the three UTC fields, and
            // EventId matches ShipmentId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KShipments> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KShipments>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KShipments>().Where(s => s.ShipmentId == EventId && s.TimeZoneHour == null);
                    }

                    DateTime dtUtc;

                    foreach (var ddt in implDates)
                    {
                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.ShipmentDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcShipmentDate = (DateTimeOffset?)dtUtc;

                        if(ddt.ReceptionDate != null)
                        {
                            dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.ReceptionDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                            ddt.UtcReceptionDate = (DateTimeOffset?)dtUtc;
                        }
                        

                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.StatusChangeDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcStatusChangeDate = (DateTimeOffset?)dtUtc;

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KShipments>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KShipments>().Where(s => s.ShipmentId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcReceptionDate = null;
                        ddt.UtcShipmentDate = null;
                        ddt.UtcStatusChangeDate = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshShipmentsMaterialDates(string EventId = "", bool Reset = false)
        {
            // Shipment materials follow the shipment rules field for field, with EventId matched
            // against ShipmentMaterialId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KShipmentsMaterial> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KShipmentsMaterial>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == EventId && s.TimeZoneHour == null);
                    }

                    DateTime dtUtc;

                    foreach (var ddt in implDates)
                    {
                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.ShipmentDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcShipmentDate = (DateTimeOffset?)dtUtc;

                        if (ddt.ReceptionDate != null)
                        {
                            dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.ReceptionDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                            ddt.UtcReceptionDate = (DateTimeOffset?)dtUtc;
                        }


                        dtUtc = TimeZoneInfo.ConvertTime((DateTime)ddt.StatusChangeDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        ddt.UtcStatusChangeDate = (DateTimeOffset?)dtUtc;

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KShipmentsMaterial>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcReceptionDate = null;
                        ddt.UtcShipmentDate = null;
                        ddt.UtcStatusChangeDate = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshSurveyDates(string EventId = "", bool Reset = false)
        {
            // Surveys: StartDate and EndDate are each converted only when present, so a survey
            // without an end keeps its previous UtcEndDate. Reset clears both, and EventId matches
            // SurveyId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KSurvey> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSurvey>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSurvey>().Where(s => s.SurveyId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.StartDate != null)
                        {
                            ddt.UtcStartDate = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.StartDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.EndDate != null)
                        {
                            ddt.UtcEndDate = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.EndDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }


                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSurvey>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSurvey>().Where(s => s.SurveyId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcStartDate = null;
                        ddt.UtcEndDate = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshSurveyResultDates(string EventId = "", bool Reset = false)
        {
            // Survey results are selected by SurveyId, so an EventId refreshes every result of
            // that survey rather than one result. Only RegisterDatetime is converted, when
            // present.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KSurveyResults> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSurveyResults>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSurveyResults>().Where(s => s.SurveyId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.RegisterDatetime != null)
                        {
                            ddt.UtcRegisterDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.RegisterDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }


                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSurveyResults>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSurveyResults>().Where(s => s.SurveyId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcRegisterDatetime = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshToDoModuleDates(string EventId = "", bool Reset = false)
        {
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KToDoModule> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KToDoModule>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KToDoModule>().Where(s => s.ToDoModuleId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.StartDate != null)
                        {
                            ddt.UtcStartDate = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.StartDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.EndDate != null)
                        {
                            ddt.UtcEndDate = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.EndDate.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.CreationDatetime != null)
                        {
                            ddt.UtcCreationDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.CreationDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.CompletedDatetime != null)
                        {
                            ddt.UtcCompletedDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.CompletedDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KToDoModule>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KToDoModule>().Where(s => s.ToDoModuleId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcStartDate = null;
                        ddt.UtcEndDate = null;
                        ddt.UtcCreationDatetime = null;
                        ddt.UtcCompletedDatetime = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshCustomerInOutDates(string EventId = "", bool Reset = false)
        {
            // Check-in and check-out records: CheckIn and CheckOut are converted when present, so
            // a record without CheckOut gets only UtcCheckIn. Reset clears both, and EventId
            // matches CustomerInOutId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KCustomerInOut> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KCustomerInOut>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KCustomerInOut>().Where(s => s.CustomerInOutId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.CheckIn != null)
                        {
                            ddt.UtcCheckIn = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.CheckIn.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.CheckOut != null)
                        {
                            ddt.UtcCheckOut = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.CheckOut.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KCustomerInOut>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KCustomerInOut>().Where(s => s.CustomerInOutId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcCheckIn = null;
                        ddt.UtcCheckOut = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshCustomerNoteDates(string EventId = "", bool Reset = false)
        {
            // Customer notes: DateNote becomes UtcDateNote when present, and EventId matches
            // CustomerNoteId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KCustomerNote> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KCustomerNote>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KCustomerNote>().Where(s => s.CustomerNoteId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.DateNote != null)
                        {
                            ddt.UtcDateNote = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.DateNote.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KCustomerNote>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KCustomerNote>().Where(s => s.CustomerNoteId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcDateNote = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshSyncHistoryDates(string EventId = "", bool Reset = false)
        {
            // Synchronization history: SynchronizationDatetime becomes UtcSynchronizationDatetime
            // when present, and EventId matches SynchronizationHistoryId.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KSynchronizationHistory> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSynchronizationHistory>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSynchronizationHistory>().Where(s => s.SynchronizationHistoryId == EventId && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.SynchronizationDatetime != null)
                        {
                            ddt.UtcSynchronizationDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.SynchronizationDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KSynchronizationHistory>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KSynchronizationHistory>().Where(s => s.SynchronizationHistoryId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcSynchronizationDatetime = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        internal void RefreshExceptionRulesDates(string EventId = "", bool Reset = false)
        {
            // Exception rules have a numeric ExceptionRuleId, so EventId is converted with ToInt
            // in this branch and with ToIntOrCero in the reset branch. CreatedDatetime and
            // ExpirationDatetime are converted when present, and Reset clears both UTC copies.
            using (var transaction = _realm.BeginWrite())
            {
                TimeZoneInfo TimeMexico = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                IQueryable<KExceptionRules> implDates;
                if (!Reset)
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KExceptionRules>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KExceptionRules>().Where(s => s.ExceptionRuleId == EventId.ToInt() && s.TimeZoneHour == null);
                    }


                    foreach (var ddt in implDates)
                    {
                        if (ddt.CreatedDatetime != null)
                        {
                            ddt.UtcCreatedDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.CreatedDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        if (ddt.ExpirationDatetime != null)
                        {
                            ddt.UtcExpirationDatetime = (DateTimeOffset?)TimeZoneInfo.ConvertTime((DateTime)ddt.ExpirationDatetime.ToSafeDateTime3().Value, TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        }

                        _realm.Add(ddt, update: true);
                    }

                }
                else
                {
                    if (EventId == "")
                    {
                        implDates = _realm.All<KExceptionRules>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        implDates = _realm.All<KExceptionRules>().Where(s => s.ExceptionRuleId == EventId.ToIntOrCero() && s.TimeZoneHour == null);
                    }

                    foreach (var ddt in implDates)
                    {
                        ddt.UtcExpirationDatetime = null;
                        ddt.UtcCreatedDatetime = null;
                        _realm.Add(ddt, update: true);
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs all eleven refreshers over every record with a null TimeZoneHour, each in its own
        /// transaction, so a failure in one leaves the earlier ones committed and skips the rest.
        /// Reset true clears the UTC copies instead of filling them.
        /// </summary>
        public void RefreshEntitiesByDefault(bool Reset = false)
        {
            this.RefreshValidationDates("", Reset);
            this.RefreshExtraActivityDates("", Reset);
            this.RefreshShipmentsDates("", Reset);
            this.RefreshShipmentsMaterialDates("", Reset);
            this.RefreshSurveyDates("", Reset);
            this.RefreshSurveyResultDates("", Reset);
            this.RefreshToDoModuleDates("", Reset);
            this.RefreshCustomerInOutDates("", Reset);
            this.RefreshCustomerNoteDates("", Reset);
            this.RefreshSyncHistoryDates("", Reset);
            this.RefreshExceptionRulesDates("", Reset);
        }
        #endregion SystemTime


        #region SystemMessageDescription
        /// <summary>
        /// A positive SalesForceId or a non-empty Type narrows the match to that sales force and to
        /// the given customer type or "ALL". A Type passed with SalesForceId 0 therefore matches
        /// only records stored with sales force 0. Otherwise only Code is matched. The result holds
        /// exactly one entry: the first match, or a placeholder whose Description is "Error: "
        /// followed by Code, such as "Error: ABC" for an unknown code ABC.
        /// </summary>
        public List<SystemMessageDescriptionModel> GetSystemMessage(string Code = "", string Type = "", int SalesForceId = 0)
        {
            List<KSystemMessageDescription> recordsMessage = new List<KSystemMessageDescription>();

            if (SalesForceId > 0 || Type != "")
            {
                recordsMessage = this._realm
                    .All<KSystemMessageDescription>().Where(s => s.Code == Code && s.SalesForceId == SalesForceId && (s.CustomerType == Type || s.CustomerType == "ALL"))
                    .ToList();
            }
            else
            {
                recordsMessage = this._realm
                    .All<KSystemMessageDescription>().Where(s => s.Code == Code)
                    .ToList();
                var countall = _realm.All<KSystemMessageDescription>().Count();
            }

            List<SystemMessageDescriptionModel> res = new List<SystemMessageDescriptionModel>();

            foreach (var item in recordsMessage)
            {
                res.Add(new SystemMessageDescriptionModel()
                {
                    Code = item.Code,
                    Description = item.Description,
                    SalesForceId = item.SalesForceId,
                    SeccionDescription = item.SeccionDescription,
                    SubseccionDescription = item.SubseccionDescription,
                    CustomerType = item.CustomerType,
                    ID = item.SystemMessageId,
                    ViewModel = item.ViewModel
                });
            }

            List<SystemMessageDescriptionModel> res2 = new List<SystemMessageDescriptionModel>();

            try
            {
                // First throws InvalidOperationException on an empty list, and the catch turns
                // that into the placeholder, so an unknown code does not surface as an exception
                // to the caller.
                res2.Add(res.First());
            }
            catch (Exception)
            {
                res2.Add(
                    new SystemMessageDescriptionModel()
                    {
                        Code = Code,
                        Description = "Error: " + Code,
                        SalesForceId = 0,
                        SeccionDescription = Code,
                        SubseccionDescription = Code,
                        CustomerType = "ALL",
                        ID = 0,
                        ViewModel = ""
                    });
            }

            return res2;
        }
        #endregion SystemMessageDescription
    }
}
