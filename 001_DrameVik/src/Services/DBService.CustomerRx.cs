/*
 * Keeps local Realm tables in step with the server for two jobs. One job marks a virtual event and
 * every record tied to its id as uploaded. The other replaces or merges three customer Rx tables
 * from a CustomerRxInfo payload. Each method does all of its reads and changes inside one write
 * transaction, so either all of its changes are committed or none are. The three Save methods
 * share one pattern: add rows whose id is new, remove local rows the server marks as deleted, and
 * upsert the rest. CleanCustomerRxSchema empties the same three tables those methods fill.
 */
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        #region Eventos - Virtual - Save - Eventos subidos
        /// <summary>
        /// Sets Uploaded = true on the event with this id and on its products, notes, inventories,
        /// logs, virtual surveys, call media and call details. Every record is loaded and changed
        /// inside the same transaction.
        /// </summary>
        public void SaveEventVirtualUploaded(string EventId)
        {
            // Unlike the other methods here, this one always opens an instance from config and
            // ignores otherRealm.
            Realm realmAux = Realm.GetInstance(config);

            using (var write = realmAux.BeginWrite())
            {
                // One event per id is expected, because SingleOrDefault throws when more than one
                // row matches.
                KEvent oEvent = realmAux.All<KEvent>().Where(e => e.EventId == EventId).SingleOrDefault();

                var products = (from d in realmAux.All<KEventProduct>()
                                where d.EventId == EventId
                                select d).ToList();

                var notes = (from d in realmAux.All<KEventNote>()
                             where d.EventId == EventId
                             select d).ToList();

                // Inventories are matched on event_id, while the other related types use EventId.
                var inventories = (from d in realmAux.All<KEventInventory>()
                                   where d.event_id == EventId
                                   select d).ToList();

                var logs = realmAux.All<KEventLog>().Where(e => e.EventId == EventId).ToList();

                var virtualSurveys = (from d in realmAux.All<KEventVirtualSuvey>()
                                      where d.EventId == EventId
                                      select d).ToList();

                var eventVirtuals = (from s in realmAux.All<KEventVirtualCallMedia>()
                                     where s.EventId == EventId
                                     select s).ToList();

                var eventSurveys = (from s in realmAux.All<KEventVirtualCallDetail>()
                                    where s.EventId == EventId
                                    select s).ToList();

                // The Uploaded flags only persist because they are set inside the open write
                // transaction and saved by the Commit below.
                oEvent.Uploaded = true;
                realmAux.Add(oEvent, update: true);

                foreach (var item in products)
                {
                    item.Uploaded = true;
                    realmAux.Add(item, update: true);
                }

                foreach (var inventory in inventories)
                {
                    inventory.Uploaded = true;
                    realmAux.Add(inventory, update: true);
                }

                foreach (var note in notes)
                {
                    note.Uploaded = true;
                    realmAux.Add(note, update: true);
                }

                foreach (var log in logs)
                {
                    log.Uploaded = true;
                    realmAux.Add(log, update: true);
                }

                foreach (var virtualSuvey in virtualSurveys)
                {
                    virtualSuvey.Uploaded = true;
                    realmAux.Add(virtualSuvey, update: true);
                }

                foreach (var evItem in eventVirtuals)
                {
                    evItem.Uploaded = true;
                    realmAux.Add(evItem, update: true);
                }

                foreach (var eventSurvey in eventSurveys)
                {
                    eventSurvey.Uploaded = true;
                    realmAux.Add(eventSurvey, update: true);
                }

                // If any step above throws, Commit is never reached, and disposing the transaction
                // leaves every Uploaded flag unchanged.
                write.Commit();
            }

        }
        #endregion

        #region Clean - Tablas auxiliares
        /// <summary>
        /// Deletes every row of the three customer Rx tables in one transaction. After that, a
        /// following Save call finds nothing local and takes the add branch for each server row.
        /// </summary>
        public void CleanCustomerRxSchema()
        {
            Realm realmAux;

            // A non-null otherRealm switches to a fresh instance from config. Otherwise the shared
            // realm field is used, a choice repeated in each Save method below.
            if (otherRealm != null)
            {
                realmAux = Realm.GetInstance(config);
            }
            else
            {
                realmAux = realm;
            }

            using (var write = realmAux.BeginWrite())
            {
                realmAux.RemoveAll<KCustomerRxMarketProduct>();
                realmAux.RemoveAll<KCustomerRxMarketShare>();
                realmAux.RemoveAll<KCustomerRxTotal>();

                write.Commit();
            }

        }
        #endregion

        #region KCustomerRxTotal

        /// <summary>
        /// Merges info.CustomerRxTotalArray into the local table by CustomerRxTotalId. For example,
        /// with local ids {1, 2} and server rows 2 (Deleted set) and 3, row 3 is added, local row 2
        /// is removed, row 1 is left alone, and the log reads Agregar 1, Eliminar 1, Actualizar 0.
        /// </summary>
        public void SaveCustomerRxTotal(CustomerRxInfo info)
        {
            int vAdd, vDelete, vUpdate;
            vAdd = 0; vDelete = 0; vUpdate = 0;
            Realm realmAux;

            if (otherRealm != null)
            {
                realmAux = Realm.GetInstance(config);
            }
            else
            {
                realmAux = realm;
            }

            using (var write = realmAux.BeginWrite())
            {
                // This is a snapshot taken before any row is added. A second server row with the
                // same new id therefore also finds no match and takes the add branch.
                var EntityAll = realmAux.All<KCustomerRxTotal>().ToList();
                var EntityToDelete = new List<Realms.RealmObject>();

                Write("CustomerRxTotal en la BD local: " + EntityAll.Count);
                Write("--CustomerRxTotal en el server:" + info.CustomerRxTotalArray.Length);
                vAdd = 0; vDelete = 0; vUpdate = 0;

                EntityToDelete.Clear();

                foreach (var row in info.CustomerRxTotalArray)
                {
                    // Only the presence of the id is checked here. A server row that carries
                    // Deleted but has no local copy is still added.
                    if (!EntityAll.Any(x => x.CustomerRxTotalId == row.CustomerRxTotalId))
                    {
                        // With update: false, the row is inserted as a new object rather than
                        // merged with an existing one.
                        realmAux.Add(row, update: false);
                        vAdd++;
                    }
                    else
                    {
                        // Any non-null Deleted value counts as a deletion, whatever it holds.
                        if (row.Deleted != null)
                        {
                            var oItem = EntityAll.Where(s => s.CustomerRxTotalId == row.CustomerRxTotalId).SingleOrDefault();
                            EntityToDelete.Add(oItem);
                            vDelete++;
                        }
                        else
                        {
                            // The upsert, with update: true, overwrites the stored object that has
                            // the same primary key with the server's values.
                            realmAux.Add(row, update: true);
                            vUpdate++;
                        }
                    }
                }

                Write(string.Format("CustomerRxTotal, Agregar :{0},Eliminar:{1},Actualizar:{2}", vAdd, vDelete, vUpdate));

                // Removals wait until every server row has been processed, but they still happen
                // inside this transaction. vDelete equals the number of objects collected, so the
                // log line matches the objects removed.
                if (EntityToDelete.Count > 0)
                {
                    foreach (var item in EntityToDelete)
                    {
                        realmAux.Remove(item);
                    }

                    Write(string.Format("---Se eliminaron  {0}", vDelete));
                }

                write.Commit();
            }
        }

        #endregion

        #region KCustomerRxMarketProduct
        /// <summary>
        /// Follows the same add, remove and upsert merge as SaveCustomerRxTotal, applied to
        /// info.CustomerRxMarketProductArray and keyed on CustomerRxMarketProductId.
        /// </summary>
        public void SaveCustomerRxMarketProduct(CustomerRxInfo info)
        {
            int vAdd, vDelete, vUpdate;
            vAdd = 0; vDelete = 0; vUpdate = 0;
            Realm realmAux;

            if (otherRealm != null)
            {
                realmAux = Realm.GetInstance(config);
            }
            else
            {
                realmAux = realm;
            }

            using (var write = realmAux.BeginWrite())
            {
                // As in the other Save methods, this snapshot does not change while the loop runs,
                // so rows added during the loop are not seen by the Any check.
                var EntityAll = realmAux.All<KCustomerRxMarketProduct>().ToList();
                var EntityToDelete = new List<Realms.RealmObject>();

                Write("CustomerRxMarketProduct en la BD local: " + EntityAll.Count);
                Write("--CustomerRxMarketProduct en el server:" + info.CustomerRxMarketProductArray.Length);
                vAdd = 0; vDelete = 0; vUpdate = 0;

                EntityToDelete.Clear();

                foreach (var row in info.CustomerRxMarketProductArray)
                {
                    if (!EntityAll.Any(x => x.CustomerRxMarketProductId == row.CustomerRxMarketProductId))
                    {
                        realmAux.Add(row, update: false);
                        vAdd++;
                    }
                    else
                    {
                        // The server row is removed through the local object found in the
                        // snapshot, not through the incoming row.
                        if (row.Deleted != null)
                        {
                            var oItem = EntityAll.Where(s => s.CustomerRxMarketProductId == row.CustomerRxMarketProductId).SingleOrDefault();
                            EntityToDelete.Add(oItem);
                            vDelete++;
                        }
                        else
                        {
                            realmAux.Add(row, update: true);
                            vUpdate++;
                        }
                    }
                }

                Write(string.Format("CustomerRxMarketProduct, Agregar :{0},Eliminar:{1},Actualizar:{2}", vAdd, vDelete, vUpdate));

                // Nothing is removed until the loop ends, and the Commit below saves the adds,
                // updates and removals together.
                if (EntityToDelete.Count > 0)
                {
                    foreach (var item in EntityToDelete)
                    {
                        realmAux.Remove(item);
                    }

                    Write(string.Format("---Se eliminaron  {0}", vDelete));
                }

                write.Commit();
            }
        }

        #endregion

        #region KCustomerRxMarketShare
        /// <summary>
        /// Follows the same merge again, applied to info.CustomerRxMarketShareArray and keyed on
        /// CustomerRxMarketShareId, and writes the same counters.
        /// </summary>
        public void SaveCustomerRxMarketShare(CustomerRxInfo info)
        {
            int vAdd, vDelete, vUpdate;
            vAdd = 0; vDelete = 0; vUpdate = 0;
            Realm realmAux;

            if (otherRealm != null)
            {
                realmAux = Realm.GetInstance(config);
            }
            else
            {
                realmAux = realm;
            }

            using (var write = realmAux.BeginWrite())
            {
                // An empty local table sends every server row to the add branch, including rows
                // marked Deleted.
                var EntityAll = realmAux.All<KCustomerRxMarketShare>().ToList();
                var EntityToDelete = new List<Realms.RealmObject>();

                Write("CustomerRxMarketShare en la BD local: " + EntityAll.Count);
                Write("--CustomerRxMarketShare en el server:" + info.CustomerRxMarketShareArray.Length);
                vAdd = 0; vDelete = 0; vUpdate = 0;

                EntityToDelete.Clear();

                foreach (var row in info.CustomerRxMarketShareArray)
                {
                    // When the id already exists locally, Deleted decides between removal and
                    // upsert.
                    if (!EntityAll.Any(x => x.CustomerRxMarketShareId == row.CustomerRxMarketShareId))
                    {
                        realmAux.Add(row, update: false);
                        vAdd++;
                    }
                    else
                    {
                        if (row.Deleted != null)
                        {
                            var oItem = EntityAll.Where(s => s.CustomerRxMarketShareId == row.CustomerRxMarketShareId).SingleOrDefault();
                            EntityToDelete.Add(oItem);
                            vDelete++;
                        }
                        else
                        {
                            realmAux.Add(row, update: true);
                            vUpdate++;
                        }
                    }
                }

                Write(string.Format("CustomerRxMarketShare, Agregar :{0},Eliminar:{1},Actualizar:{2}", vAdd, vDelete, vUpdate));

                // Removal uses the objects gathered in the loop, so each counted deletion matches
                // one Remove call.
                if (EntityToDelete.Count > 0)
                {
                    foreach (var item in EntityToDelete)
                    {
                        realmAux.Remove(item);
                    }

                    Write(string.Format("---Se eliminaron  {0}", vDelete));
                }

                // This commit makes the table match the server for the ids it sent. Local rows
                // whose ids are missing from the payload stay as they are.
                write.Commit();
            }
        }
        #endregion
    }
}
