/*
 * Local Realm storage work for data going to and coming from a service: it saves GPS readings,
 * marks uploaded records, manages notifications and one-row-per-type session objects, and gathers
 * records into entry objects for posting. Each write method opens a Realm from `config` and
 * changes it inside a single transaction. Nothing is saved unless the commit is reached, so an
 * exception partway through discards every change made in that call. Read methods use the shared
 * `realm` field. The Get*Entry methods open a new instance from `config` when `otherRealm` is set,
 * and use `realm` otherwise. The Get/Save pairs match records by the same key, so a caller can
 * read a record, post it, and then mark it uploaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.ViewModels;
using Realms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        

        #region Registro de gps
        /// <summary>
        /// Each reading whose Id is already stored gets EnviadoServicio set to 1. Each reading not
        /// yet stored is copied into a new row with a fresh Guid Id and EnviadoServicio null. If
        /// two stored rows share an Id, SingleOrDefault throws and none of the batch is written.
        /// </summary>
        public void SaveGpsUploaded(GpsEntry entity)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                foreach (KGpsInfo GpsInfo in entity.GpsInfo)
                {
                    //Solo para las actualizaciones
                    var Obj = realm.All<KGpsInfo>().Where(s => s.Id == GpsInfo.Id).SingleOrDefault();
                    if (Obj != null)
                    {
                        // Only the stored row changes here; the incoming reading is used for its
                        // Id only.
                        Obj.EnviadoServicio = 1;
                        realm.Add(Obj, update: true);
                    }
                    else
                    {
                        // The new row does not keep the incoming Id, so running the same batch
                        // again matches nothing and inserts the readings a second time.
                        var currentObj = new KGpsInfo()
                        {
                            BatteryStatus = GpsInfo.BatteryStatus,
                            ChargePercent = GpsInfo.ChargePercent,
                            EnviadoServicio = null,
                            ServiceId = GpsInfo.ServiceId,
                            EventDate = GpsInfo.EventDate,
                            Id = System.Guid.NewGuid().ToString(),
                            Latitude = GpsInfo.Latitude,
                            Longitude = GpsInfo.Longitude,
                            TerritoryId = GpsInfo.TerritoryId,
                            UserName = GpsInfo.UserName

                        };
                        realm.Add(currentObj, update: false);
                    }
                }
                trans.Commit();
            }
        }
        /// <summary>
        /// The readings in the entry must be objects managed by this Realm, because Remove is
        /// called on them directly. The whole batch is removed in one commit.
        /// </summary>
        public void RemoveGps(GpsEntry entity)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                foreach (KGpsInfo GpsInfo in entity.GpsInfo)
                {
                    realm.Remove(GpsInfo);
                }
                trans.Commit();
            }
        }
        #endregion 

        #region Consultas
        /// <summary>
        /// Uses the SalesForceId of the first stored territory. With no territories, First throws,
        /// and any error gives an empty list instead.
        /// </summary>
        [Obsolete("REFACTORIZAR!!, No ocupar metodos de consulta en la BD directamente en la Vista, para eso está el viewModel ya con consultas y logueo prestablecido")]
        public List<KModuleRules> getModuleRules()
        {
            try
            {
                int sid = realm.All<KTerritory>().First().SalesForceId;
                return realm.All<KModuleRules>().Where(s => s.SalesForceId == sid).ToList().ToList();
            }
            catch { return new List<KModuleRules>(); }
        }
        [Obsolete("REFACTORIZAR!!, No ocupar metodos de consulta y objetos de la BD Realm directamente en la Vista, para eso está el viewModel ya con consultas y logueo prestablecido")]
        public List<KPromotionalPlanDefinition> getProm(string customertype, string audiences)
        {
            try
            {
                // A null argument becomes an empty string, so it matches only plans whose field is
                // empty, not all plans.
                string ctype = customertype == null ? "" : customertype;
                string audi = audiences == null ? "" : audiences;
                // Returns the "PROM" plans for the current session's cycle. getSamp and getMate
                // run the same filter for "SAMP" and "MATE".
                return realm.All<KPromotionalPlanDefinition>().Where(s => s.CustomerType == ctype && s.PromotionSpecialty == audi && s.CycleId == Default.Sesion.CycleID && s.ProductType == "PROM").ToList().ToList();
            }
            catch { return new List<KPromotionalPlanDefinition>(); }
        }
        /// <summary>
        /// Same filter as getProm, with ProductType "SAMP". Any error gives an empty list.
        /// </summary>
        public List<KPromotionalPlanDefinition> getSamp(string customertype, string audiences)
        {
            try
            {
                string ctype = customertype == null ? "" : customertype;
                string audi = audiences == null ? "" : audiences;
                return realm.All<KPromotionalPlanDefinition>().Where(s => s.CustomerType == ctype && s.PromotionSpecialty == audi && s.CycleId == Default.Sesion.CycleID && s.ProductType == "SAMP").ToList().ToList();
            }
            catch { return new List<KPromotionalPlanDefinition>(); }
        }
        /// <summary>
        /// Same filter as getProm, with ProductType "MATE". Any error gives an empty list.
        /// </summary>
        public List<KPromotionalPlanDefinition> getMate(string customertype, string audiences)
        {
            try
            {
                string ctype = customertype == null ? "" : customertype;
                string audi = audiences == null ? "" : audiences;
                return realm.All<KPromotionalPlanDefinition>().Where(s => s.CustomerType == ctype && s.PromotionSpecialty == audi && s.CycleId == Default.Sesion.CycleID && s.ProductType == "MATE").ToList().ToList();
            }
            catch { return new List<KPromotionalPlanDefinition>(); }
        }
        #endregion
        #region Call service
        public CustomerContactLogEntry GetCustomerContactLogEntry(string sId)
        {
            Realm tempRealm;
            // The cast to object makes this a plain reference null check. When `otherRealm` is
            // set, a fresh instance is opened from `config`; otherwise the shared `realm` is read.
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;

            // A missing log gives an entry whose CustomerContactLog is null. Two logs with the
            // same id make SingleOrDefault throw.
            var resultObj = tempRealm.All<KCustomerContactLog>().Where(s => s.CustomerContactsLogId == sId).SingleOrDefault();
            return new CustomerContactLogEntry()
            {
                CustomerContactLog = resultObj,
            };
        }
        /// <summary>
        /// Expects exactly one log with this id. If none exists, setting Uploaded on null throws
        /// before the commit, so nothing is saved.
        /// </summary>
        public void SaveCustomerContactLogUploaded(string sId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KCustomerContactLog>().Where(s => s.CustomerContactsLogId == sId).SingleOrDefault();
                Obj.Uploaded = true;
                realm.Add(Obj, update: true);
                trans.Commit();
            }
        }
        #endregion
        #region Notificaciones
        /// <summary>
        /// An empty ID inserts a new notification and returns its new Guid. A non-empty ID updates
        /// only Status and LastUpdated on the match and returns the same ID. If no notification has
        /// that ID, nothing changes and "" is returned.
        /// </summary>
        public string SaveNotification(string Type, DateTime notifyDate, string EntityIds, string message, string Status = "", string ID = "")
        {
            Realm realm = Realm.GetInstance(config);
            // The same timestamp is used as CreatedDate on insert and as LastUpdated on update.
            System.DateTimeOffset dtdate = Extend.ToTimeOffset(System.DateTime.Now);
            var newId = "";
            using (Transaction trans = realm.BeginWrite())
            {
                if (string.IsNullOrEmpty(ID))
                {
                    KNotification obj = new KNotification();
                    obj.CreatedDate = dtdate;
                    obj.Status = Status;
                    obj.EntityIds = EntityIds;
                    obj.WillBeNotified = notifyDate;
                    obj.Type = Type;
                    obj.Message = message;
                    newId = Guid.NewGuid().ToString();
                    obj.NotificationId = newId;
                    realm.Add(obj, update: false);
                }
                else
                {
                    var Obj = realm.All<KNotification>().Where(s => s.NotificationId == ID).SingleOrDefault();
                    if (Obj != null)
                    {
                        Obj.Status = Status;
                        Obj.LastUpdated = dtdate;
                        realm.Add(Obj, update: true);
                        newId = ID;
                    }
                }
                trans.Commit();
                // The return sits after the commit inside the using block, so the id is handed
                // back only once the write has been saved.
                return newId;
            }
        }
        /// <summary>
        /// A non-empty ID takes priority: the Type and status arguments are then ignored, and the
        /// result holds at most one item. Otherwise, the default status "" matches only
        /// notifications whose Status is empty.
        /// </summary>
        public List<NotificationModel> GetNotifications(string Type, string ID = "", string status = "")
        {
            var result = new List<NotificationModel>();
            var resultObjs = new List<KNotification>();
            if (!string.IsNullOrEmpty(ID))
            {
                var Obj = realm.All<KNotification>().Where(s => s.NotificationId == ID).SingleOrDefault();
                if (Obj != null)
                    resultObjs.Add(Obj);
            }
            else
            {
                // The newest scheduled time comes first. For example, notifications due at 10:00
                // and 09:00 come back in that order.
                resultObjs = realm.All<KNotification>().Where(s => s.Type == Type && s.Status == status).OrderByDescending(o => o.WillBeNotified).ToList();
            }
            foreach (KNotification notification in resultObjs)
            {
                // Each stored object is copied into a NotificationModel, so callers never hold the
                // Realm objects.
                result.Add(new NotificationModel()
                {
                    NotificationId = notification.NotificationId,
                    EntityIds = notification.EntityIds,
                    Message = notification.Message,
                    Status = notification.Status,
                    Type = notification.Type,
                    WillBeNotified = notification.WillBeNotified.ToSafeDateTime2(),
                });
            }
            return result;
        }
        /// <summary>
        /// Deletes notifications created on or before midnight `days` days ago. With days = 1, it
        /// deletes those created up to the start of yesterday.
        /// </summary>
        public void CheckToClean(int days = 1)
        {
            var obj = new
            {
                dtFilter = System.DateTime.Now.Date.AddDays(-days),
            };
            // Uses the shared `realm` field, not a fresh instance, so it must run where that
            // instance is usable.
            using (Realms.Transaction t = realm.BeginWrite())
            {
                var data = realm.All<KNotification>().Where(s => s.CreatedDate <= obj.dtFilter).ToList();
                // The commit runs only when something matched. With no matches, the transaction is
                // disposed and nothing changes.
                if (data.Count > 0)
                {
                    foreach (var d in data)
                        realm.Remove(d);
                    t.Commit();
                }
            }
        }
        #endregion
        #region Customer Relation
        /// <summary>
        /// Uses the same choice of instance as GetCustomerContactLogEntry. A missing relation
        /// leaves CustomerRelationInfo null.
        /// </summary>
        public CustomerRelationEntry GetCustomerRelationEntry(string sId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;

            var resultObj = tempRealm.All<KCustomerRelation>().Where(s => s.CustomerRelationId == sId).SingleOrDefault();
            return new CustomerRelationEntry()
            {
                CustomerRelationInfo = resultObj,
            };
        }
        /// <summary>
        /// Expects exactly one relation with this id. A missing one throws before the commit.
        /// </summary>
        public void SaveCustomerRelationUploaded(string sId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KCustomerRelation>().Where(s => s.CustomerRelationId == sId).SingleOrDefault();
                Obj.Uploaded = true;
                realm.Add(Obj, update: true);
                trans.Commit();
            }
        }
        #endregion

        #region Active Session
        /// <summary>
        /// Keeps at most one session row per Type. An existing row has its Content and Timestamp
        /// overwritten; otherwise a new row is added. Two rows with the same Type make
        /// SingleOrDefault throw.
        /// </summary>
        public void SaveSessionObject(string Type, string Content)
        {
            Realm realm = Realm.GetInstance(config);
            System.DateTimeOffset dtdate = Extend.ToTimeOffset(System.DateTime.Now);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KSessionEntity>().Where(s => s.Type == Type).SingleOrDefault();
                if (Obj != null)
                {
                    Obj.Content = Content;
                    Obj.Timestamp = dtdate;
                    realm.Add(Obj, update: true);
                }
                else
                {
                    var currentObj = new KSessionEntity()
                    {
                        Content = Content,
                        Type = Type,
                        Timestamp = dtdate,
                    };
                    realm.Add(currentObj, update: false);
                }
                trans.Commit();
            }
        }
        /// <summary>
        /// Removes every session row of every Type in one commit.
        /// </summary>
        public void DeleteSessionObject()
        {
            Realm realm = Realm.GetInstance(config);
            System.DateTimeOffset dtdate = Extend.ToTimeOffset(System.DateTime.Now);
            using (Transaction trans = realm.BeginWrite())
            {
                realm.RemoveAll<KSessionEntity>();
                trans.Commit();
            }
        }
        #endregion

        #region Customer political Map
        /// <summary>
        /// Uses the same choice of instance as the other entry readers. A missing map leaves
        /// CustomerPoliticalMapInfo null.
        /// </summary>
        public CustomerPoliticalMapEntry GetCustomerPoliticalMapEntry(string sId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;
            var resultObj = tempRealm.All<KCustomerPoliticalMap>().Where(s => s.CustomerPoliticalMapId == sId).SingleOrDefault();
            return new CustomerPoliticalMapEntry()
            {
                CustomerPoliticalMapInfo = resultObj,
            };
        }
        /// <summary>
        /// Expects exactly one map with this id. A missing one throws before the commit, so nothing
        /// is written.
        /// </summary>
        public void SaveCustomerPoliticalMapUploaded(string sId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KCustomerPoliticalMap>().Where(s => s.CustomerPoliticalMapId == sId).SingleOrDefault();
                Obj.Uploaded = true;
                realm.Add(Obj, update: true);
                trans.Commit();
            }
        }
        #endregion

        #region Customer In Out
        /// <summary>
        /// Uses the same choice of instance as the other entry readers. A missing record leaves
        /// CustomerInOutInfo null.
        /// </summary>
        public CustomerInOutEntry GetCustomerInOutEntry(string sId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;
            var resultObj = tempRealm.All<KCustomerInOut>().Where(s => s.CustomerInOutId == sId).SingleOrDefault();
            return new CustomerInOutEntry()
            {
                CustomerInOutInfo = resultObj,
            };
        }
        /// <summary>
        /// Expects exactly one in/out record with this id. A missing one throws before the commit.
        /// </summary>
        public void SaveCustomerInOutUploaded(string sId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KCustomerInOut>().Where(s => s.CustomerInOutId == sId).SingleOrDefault();
                Obj.Uploaded = true;
                realm.Add(Obj, update: true);
                trans.Commit();
            }
        }
        #endregion

        /// <summary>
        /// Returns null, not an empty array, when no shipment has status "PEND". Callers must check
        /// for null.
        /// </summary>
        public SyncArray GetSamplesReceipts()
        {
            var resultObj = realm.All<KShipments>().Where(e => e.Status == "PEND").ToList();
            if ((object)resultObj != null && resultObj.Count > 0)
            {
                return new SyncArray()
                {
                    ShipmentsArray = resultObj.ToArray()
                };
            }
            return null;
        }

        #region Surveys
        /// <summary>
        /// Only results not yet uploaded for this survey and customer are included.
        /// SaveSurveyUploaded later marks this same set.
        /// </summary>
        public SurveyEntry GetSurveyEntry(string sId, string customerId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;
            var resultObj = tempRealm.All<KSurveyResults>().Where(s => s.SurveyId == sId && s.CustomerId==customerId && s.Uploaded == false).ToArray();
            return new SurveyEntry()
            {
                SurveyResultsInfo = resultObj,
            };
        }
        public void SaveSurveyUploaded(string sId,string customerId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                // ToList takes a snapshot first. Setting Uploaded would otherwise drop each result
                // out of the live query while the loop is still walking it.
                foreach (KSurveyResults resultSet in realm.All<KSurveyResults>().Where(s => s.SurveyId == sId && s.Uploaded == false && s.CustomerId == customerId).ToList())
                {
                    resultSet.Uploaded = true;
                    realm.Add(resultSet, update: true);
                };

                trans.Commit();
            }
        }
        #endregion

        #region Manual Activity
        /// <summary>
        /// Returns every matching module as an array, so an id that repeats gives several items.
        /// </summary>
        public ToDoModuleEntry GetToDoModuleEntry(string sId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;
            var resultObj = tempRealm.All<KToDoModule>().Where(s => s.ToDoModuleId == sId).ToArray();
            return new ToDoModuleEntry()
            {
                ToDoModuleInfo = resultObj,
            };
        }
        /// <summary>
        /// Unlike the reader, this expects exactly one module with the id: none throws on the null,
        /// and two throw in SingleOrDefault.
        /// </summary>
        public void SaveToDoModuleUploaded(string sId)
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                var Obj = realm.All<KToDoModule>().Where(s => s.ToDoModuleId == sId).SingleOrDefault();
                Obj.Uploaded = true;
                realm.Add(Obj, update: true);
                trans.Commit();
            }
        }
        #endregion

        #region No System

        /// <summary>
        /// Removes every KValidationEvent row, whatever it belongs to.
        /// </summary>
        public void DevRemoveValidations()
        {
            Realm realm = Realm.GetInstance(config);
            using (Transaction trans = realm.BeginWrite())
            {
                realm.RemoveAll<KValidationEvent>();
                trans.Commit();
            }
        }
        #endregion

        #region virtual call
        /// <summary>
        /// Gathers the event and all records linked to it by EventId into one entry. If no event
        /// matches, EventInfo is null, and lists with no matching rows come back empty.
        /// </summary>
        public VirtualCallEntry GetEventVirtualToPost(string EventId)
        {
            Realm tempRealm;
            if ((object)otherRealm != null)
                tempRealm = Realm.GetInstance(config);
            else
                tempRealm = realm;
            var resultObj = tempRealm.All<KEvent>().Where(e => e.EventId == EventId).SingleOrDefault();
            var resultProductObj = tempRealm.All<KEventProduct>().Where(e => e.EventId == EventId).ToList();
            var resultNoteObj = tempRealm.All<KEventNote>().Where(e => e.EventId == EventId).ToList();
            // Inventory rows use the field event_id, not EventId, for the same link.
            var resultInventoryObj = tempRealm.All<KEventInventory>().Where(e => e.event_id == EventId).ToList();
            var resultVirtualSuveyObj = tempRealm.All<KEventVirtualSuvey>().Where(s => s.EventId == EventId).ToList();
            var resultMediaObj = tempRealm.All<KEventVirtualCallMedia>().Where(s => s.EventId == EventId).ToList();
            var resultDetailObj = tempRealm.All<KEventVirtualCallDetail>().Where(s => s.EventId == EventId).ToList();
            var resultLogObj = tempRealm.All<KEventLog>().Where(e => e.EventId == EventId).ToList();
            return new VirtualCallEntry()
            {
                EventInfo = resultObj,
                InventoryData = resultInventoryObj,
                LogData = resultLogObj,
                NotesData = resultNoteObj,
                ProductData = resultProductObj,
                EventVirtualSurveyInfo = resultVirtualSuveyObj,
                EventVirtualCallMediaInfo = resultMediaObj,
                EventVirtualCallDetailInfo = resultDetailObj,
            };
        }
        #endregion

    }
}
