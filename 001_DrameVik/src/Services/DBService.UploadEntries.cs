/*
 * Reads records that still need sending to a server from a local Realm database, wraps them in
 * entry objects for posting, and afterwards marks them as uploaded. Most record kinds have a Get
 * method that builds the entry to post and a Save method that sets the Uploaded flag once the post
 * is done, so the Get call comes first and the Save call follows it. Read methods use the shared
 * realm field, or otherRealm or a fresh instance from config when otherRealm is set. Every write
 * opens its own instance from config and changes rows inside one transaction. A KLoginInfo row
 * also keeps session timestamps, which SaveCurrentTimeStamp updates and GetUserValidationInfo
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using DrameVik.Models;

namespace DrameVik.Services
{
	public partial class DBService : BaseService
    {
        /// <summary>
        /// Builds the sync-log batch either by upload state or by a one-day window. When Uploaded
        /// has a value, startDate is ignored and rows are filtered on IsUploaded alone. When
        /// Uploaded is null, startDate must be supplied, because its Value is read directly. Either
        /// way, the result carries the territory from the current session, so Sesion must be set
        /// before this is called.
        /// </summary>
        public EntityLogEntry GetEntitiesIndexToUpload(bool? Uploaded = null, DateTime? startDate = null)
        {
            Realm thisRealm;
            // Reads use otherRealm as it is when one is set, and otherwise the default realm
            // field.
            if (otherRealm != null) { thisRealm = otherRealm; } else { thisRealm = realm;}
            List<KEntitySyncLog> data = new List<KEntitySyncLog>();
            if (Uploaded.HasValue)
            {
                // The rows are turned into a list before OrderBy, so sorting by SavedDate runs in
                // memory rather than inside the Realm query.
                data = thisRealm.All<KEntitySyncLog>().Where(s => s.IsUploaded == Uploaded.Value).ToList().OrderBy(o => o.SavedDate).ToList();
            }
            else
            {
                DateTimeOffset date = startDate.Value.ToTimeOffset();
                // The window covers both ends: a start of 08:00 takes rows saved from 08:00 up to
                // and including 08:00 on the next day.
                DateTimeOffset endDate = date.AddDays(1);
                data = thisRealm.All<KEntitySyncLog>().Where(s => s.SavedDate >= date && s.SavedDate <= endDate).ToList().OrderBy(o => o.SavedDate).ToList();
            }
            List<EntitySynLogModel> list = new List<EntitySynLogModel>();
            // Stored Realm objects are converted into plain models for the outgoing array, and the
            // order by SavedDate is kept.
            foreach (var a in data) list.Add(a.ToEntitySyncLogModel());
            return new EntityLogEntry { EntityLogArray = list.ToArray(), Territory = DrameVik.Global.Default.Sesion.TerritoryID };
        }

        /// <summary>
        /// Records the upload result for one sync-log entry. An unknown Id leaves the database
        /// unchanged and raises no error.
        /// </summary>
        public void SaveLogUploaded(string Id, bool IsUpl, DateTimeOffset date)
        {
            // A fresh instance from config is opened here, so the write does not go through the
            // realm or otherRealm fields.
            Realm thisRealm = Realm.GetInstance(config);
            var temp = thisRealm.All<KEntitySyncLog>().Where(s => s.EntityLogId == Id).SingleOrDefault();
            if (temp != null)
            {
                thisRealm.Write(() =>
                {
                    temp.IsUploaded = IsUpl;
                    temp.UploadedDate = date;
                });
            }
        }

        /// <summary>
        /// Same result shape as the filtered overload, but it selects by EntityLogId, so the array
        /// holds zero or one entries in practice.
        /// </summary>
        public EntityLogEntry GetEntitiesIndexToUpload(string sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = otherRealm; } else { thisRealm = realm; }
            List<KEntitySyncLog> data = new List<KEntitySyncLog>();
            data = thisRealm.All<KEntitySyncLog>().Where(s => s.EntityLogId == sId).ToList().OrderBy(o => o.SavedDate).ToList();
            List<EntitySynLogModel> list = new List<EntitySynLogModel>();
            foreach (var a in data) list.Add(a.ToEntitySyncLogModel());
            return new EntityLogEntry { EntityLogArray = list.ToArray(), Territory = DrameVik.Global.Default.Sesion.TerritoryID };
        }

        public SampleEntry GetSampleShipmentToPost(string sId)
        {
            Realm thisRealm;
            // Unlike the sync-log readers, a non-null otherRealm causes a new instance to be
            // opened from config, and otherRealm itself is not read.
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm; }

            // SingleOrDefault gives null when no shipment matches and throws when more than one
            // shares the id, while the details query may still return rows.
            KShipments requestResult = thisRealm.All<KShipments>().Where(s => s.ShipmentId == sId).SingleOrDefault();
            List<KShipmentDetails> requestDetailsResult = thisRealm.All<KShipmentDetails>().Where(s => s.ShipmentId == sId).ToList();
            return new SampleEntry
            {
                ShipmentInfo = requestResult,
                ShipmentDetailsData = requestDetailsResult,
            };
        }

        /// <summary>
        /// Marks the shipment header and all of its detail rows as uploaded in one transaction, so
        /// they are committed together.
        /// </summary>
        public void SaveSampleShipmentUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KShipments requestResult = thisRealm.All<KShipments>().Where(s => s.ShipmentId == sId).SingleOrDefault();
                List<KShipmentDetails> requestDetailsResult = thisRealm.All<KShipmentDetails>().Where(s => s.ShipmentId == sId).ToList();
                requestResult.Uploaded = true;
                // Add with update: true upserts by primary key, writing the changed flag back onto
                // the row that is already managed.
                thisRealm.Add(requestResult, update: true);
                foreach (var a in requestDetailsResult)
                {
                    a.Uploaded = true;
                    thisRealm.Add(a, update: true);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Always reads from a fresh config instance, whatever otherRealm holds.
        /// </summary>
        public MaterialEntry GetMaterialShipmentToPost(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            KShipmentsMaterial requestResult = thisRealm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == sId).SingleOrDefault();
            List<KShipmentMaterialDetails> requestDetailsResult = thisRealm.All<KShipmentMaterialDetails>().Where(s => s.ShipmentMaterialId == sId).ToList();
            return new MaterialEntry
            {
                ShipmentInfo = requestResult,
                ShipmentDetailsData = requestDetailsResult,
            };
        }

        /// <summary>
        /// Same header-and-details upload marking as the sample shipments, applied to material
        /// shipments keyed by ShipmentMaterialId.
        /// </summary>
        public void SaveMaterialShipmentUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KShipmentsMaterial requestResult = thisRealm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == sId).SingleOrDefault();
                List<KShipmentMaterialDetails> requestDetailsResult = thisRealm.All<KShipmentMaterialDetails>().Where(s => s.ShipmentMaterialId == sId).ToList();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                foreach (var a in requestDetailsResult)
                {
                    a.Uploaded = true;
                    thisRealm.Add(a, update: true);
                }
                trans.Commit();
            }
        }

        public UserInfoEntry GetUserInfoEntry(string sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm;}

            // The string id is converted to an int because EmployeeId is compared as an integer.
            int iEmployeeId = sId.ToInt() ;
            KEmployee requestResult = thisRealm.All<KEmployee>().Where(s => s.EmployeeId == iEmployeeId).SingleOrDefault();
            return new UserInfoEntry
            {
                EmployeeInfo = requestResult
            };
        }

        /// <summary>
        /// Opens its own config instance and flags the employee matching the converted id as
        /// uploaded.
        /// </summary>
        public void SaveUserInfoUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            int iEmployeeId = sId.ToInt();
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KEmployee requestResult = thisRealm.All<KEmployee>().Where(s => s.EmployeeId == iEmployeeId).SingleOrDefault();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                trans.Commit();
            }
        }

        /// <summary>
        /// Message ids are integers, so no conversion is needed, unlike the employee lookup.
        /// </summary>
        public MessageEntry GetMessageEntry(int sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm;}

            KMessage requestResult = thisRealm.All<KMessage>().Where(s => s.MessageId == sId).SingleOrDefault();
            return new MessageEntry
            {
                MessageInfo = requestResult
            };
        }

        /// <summary>
        /// Flags a single message as uploaded inside a transaction on a fresh config instance.
        /// </summary>
        public void SaveMessageUploaded(int sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KMessage requestResult = thisRealm.All<KMessage>().Where(s => s.MessageId == sId).SingleOrDefault();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                trans.Commit();
            }
        }

        /// <summary>
        /// Wraps one extra activity, looked up by ExtraActivityId, for posting.
        /// </summary>
        public ActivityEntry GetActivityEntry(string sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm;}

            KExtraActivity requestResult = thisRealm.All<KExtraActivity>().Where(s => s.ExtraActivityId == sId).SingleOrDefault();
            return new ActivityEntry
            {
                ActivityInfo = requestResult
            };
        }

        /// <summary>
        /// Flags one extra activity as uploaded, using the same transaction pattern as the other
        /// single-record savers.
        /// </summary>
        public void SaveActivityUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KExtraActivity requestResult = thisRealm.All<KExtraActivity>().Where(s => s.ExtraActivityId == sId).SingleOrDefault();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                trans.Commit();
            }
        }

        /// <summary>
        /// The bool parameter otherRealm hides the field of the same name inside this method, so
        /// the caller chooses between the default realm and a fresh config instance. Ids that match
        /// nothing add null items to the list, and each result keeps the position of its id in sId.
        /// </summary>
        public EventNoteClarificationEntry GetEventNoteClarification(List<string> sId, string LogId = "", bool otherRealm = false)
        {
            Realm thisRealm = realm;
            if (otherRealm) { thisRealm = Realm.GetInstance(config); }

            List<KEventNoteClarification> requestResult = new List<KEventNoteClarification>();
            // SyncLogEntry starts as an empty, unmanaged log object, so callers get a non-null
            // value even when LogId matches no row.
            KEntitySyncLog SyncLogResult = new KEntitySyncLog();
            foreach (var id in sId){
                KEventNoteClarification item = thisRealm.All<KEventNoteClarification>().Where(s => s.EventNoteClarificationId == id).SingleOrDefault();
                requestResult.Add(item);
            }
            var temp = thisRealm.All<KEntitySyncLog>().Where(s => s.EntityLogId == LogId).SingleOrDefault();
            if (temp != null) SyncLogResult = temp;
            return new EventNoteClarificationEntry
            {
                EventNoteClarificationInfo = requestResult,
                SyncLogEntry = SyncLogResult
            };
        }
        /// <summary>
        /// Returns every clarification for one event whose Uploaded flag is still false.
        /// </summary>
        public EventNoteClarificationEntry GetEventNoteClarification(string EventId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = otherRealm; } else { thisRealm = realm; }

            List<KEventNoteClarification> requestResult = new List<KEventNoteClarification>();

            // Only rows with Uploaded false are picked, so clarifications already marked by the
            // savers below are left out of later batches.
            requestResult = thisRealm.All<KEventNoteClarification>().Where(s => s.EventId == EventId && s.Uploaded == false).ToList();
            return new EventNoteClarificationEntry
            {
                EventNoteClarificationInfo = requestResult
            };
        }
        /// <summary>
        /// A single lookup placed in a list, so the entry has the same shape as the batch readers;
        /// a missing id gives a one-item list holding null.
        /// </summary>
        public EventNoteClarificationEntry GetEventNoteClarificationByID(string sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm; }

            KEventNoteClarification requestResult = thisRealm.All<KEventNoteClarification>().Where(s => s.EventNoteClarificationId == sId).SingleOrDefault();
            List<KEventNoteClarification> requestResultList = new List<KEventNoteClarification>();
            requestResultList.Add(requestResult);
            return new EventNoteClarificationEntry
            {
                EventNoteClarificationInfo = requestResultList
            };
        }

        /// <summary>
        /// Marks each clarification listed in the entry as uploaded, matching on
        /// EventNoteClarificationId against the current database rather than trusting the passed
        /// objects. Ids that are no longer present are skipped.
        /// </summary>
        public void SaveEventNoteClarificationUploaded(EventNoteClarificationEntry info)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                if (info.EventNoteClarificationInfo != null && info.EventNoteClarificationInfo.Count > 0)
                    foreach (var item in info.EventNoteClarificationInfo)
                    {
                        KEventNoteClarification requestResult = thisRealm.All<KEventNoteClarification>().Where(w => w.EventNoteClarificationId == item.EventNoteClarificationId).SingleOrDefault();
                        if (requestResult != null)
                        {
                            requestResult.Uploaded = true;
                            thisRealm.Add(requestResult, update: true);
                        }
                    }
                // The commit runs even when the list is null or empty, and then produces an empty
                // transaction.
                trans.Commit();
            }
        }

        /// <summary>
        /// Single-id version of the clarification saver; it does not check for a missing row.
        /// </summary>
        public void SaveEventNoteClarificationUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KEventNoteClarification requestResult = thisRealm.All<KEventNoteClarification>().Where(s => s.EventNoteClarificationId == sId).SingleOrDefault();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                trans.Commit();
            }
        }

        /// <summary>
        /// Wraps one customer note, found by CustomerNoteId, for posting.
        /// </summary>
        public CustomerNoteEntry GetCustomerNoteEntry(string sId)
        {
            Realm thisRealm;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm; }

            KCustomerNote requestResult = thisRealm.All<KCustomerNote>().Where(s => s.CustomerNoteId == sId).SingleOrDefault();
            return new CustomerNoteEntry
            {
                CustomerNoteInfo = requestResult
            };
        }

        /// <summary>
        /// Flags one customer note as uploaded on a fresh config instance.
        /// </summary>
        public void SaveCustomerNoteUploaded(string sId)
        {
            Realm thisRealm = Realm.GetInstance(config);
            using (Transaction trans = thisRealm.BeginWrite())
            {
                KCustomerNote requestResult = thisRealm.All<KCustomerNote>().Where(s => s.CustomerNoteId == sId).SingleOrDefault();
                requestResult.Uploaded = true;
                thisRealm.Add(requestResult, update: true);
                trans.Commit();
            }
        }

        /// <summary>
        /// Stamps the current time, or null when forceNull is true, into the login-info field that
        /// Type selects. For example, ST_ON_LOGIN sets LoginDate and clears both the sleep and
        /// resume dates, so a new session starts without earlier lifecycle times. A Type matching
        /// none of the constants changes no field but still upserts and commits.
        /// </summary>
        public void SaveCurrentTimeStamp(string Type,bool forceNull=false)
        {
            Realm thisRealm = Realm.GetInstance(config);
            DateTimeOffset? newDate = DateTime.Now.ToTimeOffset();
            if (forceNull) { newDate = null; }
            using (Transaction trans = thisRealm.BeginWrite())
            {
                // SingleOrDefault expects at most one KLoginInfo row in the database, and throws
                // if there are more.
                KLoginInfo login = thisRealm.All<KLoginInfo>().SingleOrDefault();
                if (Type == Constants.ST_ON_SLEEP)
                {
                    login.LastOnSleepDate = newDate;
                }
                else if (Type == Constants.ST_ON_RESUME)
                {
                    login.LastOnResumeDate = newDate;
                }
                else if (Type == Constants.ST_ON_LOGIN)
                {
                    login.LoginDate = newDate;
                    login.LastOnSleepDate = null;
                    login.LastOnResumeDate = null;
                }
                else if (Type == Constants.ST_ON_CHECK_SERVER)
                {
                    login.LastCheckInOnServerDate = newDate;
                }
                else if (Type == Constants.ST_ON_SYNC_STATISTICS)
                {
                    login.LastSyncStatisticsDate = newDate;
                }

                thisRealm.Add(login, update: true);
                trans.Commit();
            }
        }

        public UserValidationInfo GetUserValidationInfo()
        {
            // Reads the single login row from a fresh config instance and returns null when there
            // is none.
            KLoginInfo login = Realm.GetInstance(config).All<KLoginInfo>().SingleOrDefault();
            if (login != null)
            {
                // Territory falls back to 0 when no session exists, unlike the sync-log readers,
                // which read Sesion directly.
                int territory = DrameVik.Global.Default.Sesion != null ? DrameVik.Global.Default.Sesion.TerritoryID : 0;
                return new UserValidationInfo
                {
                    LastCheckInOnServerDate = login.LastCheckInOnServerDate,
                    LastOnResumeDate = login.LastOnResumeDate,
                    LastOnSleepDate = login.LastOnSleepDate,
                    LoginDate = login.LoginDate,
                    LastSyncStatisticsDate = login.LastSyncStatisticsDate,
                    Territory = territory,
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Without a startDate, picks GPS rows whose EnviadoServicio is null or 0. With one, picks
        /// rows by EventDate alone, whatever their EnviadoServicio value.
        /// </summary>
        public GpsEntry GetGpsInfoToPost(DateTime? startDate = null)
        {
            Realm thisRealm ;
            if (otherRealm != null) { thisRealm = Realm.GetInstance(config); } else { thisRealm = realm; }

            List<KGpsInfo> GpsInfoList = new List<KGpsInfo>();
            if (!startDate.HasValue)
            {
                GpsInfoList = thisRealm.All<KGpsInfo>().Where(s => s.EnviadoServicio == null || s.EnviadoServicio == 0).ToList();
            }
            else
            {
                // Date drops the time of day, so a start of 14:30 includes every row from midnight
                // of that day onward.
                GpsInfoList = thisRealm.All<KGpsInfo>().Where(s => s.EventDate >= startDate.Value.Date).ToList();
            }
            
            // An empty selection returns null instead of an empty entry, so callers must check for
            // null before posting.
            if(GpsInfoList.Count > 0)
            {
                return new GpsEntry
                {
                    GpsInfo = GpsInfoList
                };
            }
            else
                return null;
        }
   }
}
