/*
 * Stores downloaded coverage statistics in the local Realm database, and gathers or flags one
 * locally recorded event for upload. The three Save...Data methods share one pattern: inside a
 * single write transaction they delete every stored row of their Realm type, add one mapped object
 * per input item, then commit, so the table ends up matching only the latest list. GetEventToPost
 * collects an event's header and its related child records by EventId into one EventEntry.
 * SaveEventUploaded sets the Uploaded flag on the header and the child records. The write methods
 * open a Realm from the shared config field, while GetEventToPost chooses between that and the
 * shared realm field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using DrameVik.Models;
using System.Linq.Expressions;
using DrameVik;
using Xamarin.Forms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        public void SaveEventCoverageData(List<StatiscticEntryModel> data)
        {
            var currentRealm = Realm.GetInstance(config);
            using (var transaction = currentRealm.BeginWrite())
            {
                // Clearing and inserting happen in the same transaction. If anything throws before
                // Commit, disposing the transaction rolls everything back and the old rows stay.
                // An empty list leaves the table empty once committed.
                currentRealm.RemoveAll<KStatiscticEventInfo>();
                foreach (var item in data)
                {
                    var newItems = new KStatiscticEventInfo
                    {
                        TerritoryId = item.TerritoryId,
                        TerritoryDescription = item.TerritoryDescription,
                        CycleDescription = item.CycleDescription,
                        Coverage = Extend.ToDoubleSafe(item.Coverage),
                        CoverageCustom = Extend.ToDoubleSafe(item.CoverageCustom),
                        CoverageSystem = Extend.ToDoubleSafe(item.CoverageSystem),
                        EventCount = item.EventCount,
                        EventCustom = item.EventCustom,
                        EventNoCount = item.EventNoCount,
                        EventSystem = item.EventSystem,
                        LastUpdated = Extend.ToTimeOffset(DateTime.Now),
                        Objective = item.Objective,
                        CustomerType = item.CustomerType

                    };
                    currentRealm.Add(newItems);
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Same replace-all pattern for coverage by category. A null list throws at the foreach
        /// inside the transaction, so nothing is deleted.
        /// </summary>
        public void SaveCoberturaByCategoriaData(List<CoberturaByCategoria> data)
        {
            var currentRealm = Realm.GetInstance(config);
            using (var transaction = currentRealm.BeginWrite())
            {
                currentRealm.RemoveAll<KCoberturaByCategoria>();
                foreach (var item in data)
                {
                    var newItems = new KCoberturaByCategoria
                    {
                        TerritoryId = item.TerritoryId,
                        Ruta = item.Ruta,
                        Ciclo = item.Ciclo,
                        Category = item.Category,
                        NoClientes = item.NoClientes,
                        NoClientesVistos = item.NoClientesVistos,
                        Cobertura = Extend.ToDoubleSafe(item.Cobertura)
                    };
                    currentRealm.Add(newItems);
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Same replace-all pattern, keyed by customer type instead of category.
        /// </summary>
        public void SaveCoberturaClientesData(List<CoberturaClientes> data)
        {
            var currentRealm = Realm.GetInstance(config);
            using (var transaction = currentRealm.BeginWrite())
            {
                currentRealm.RemoveAll<KCoberturaClientes>();
                foreach (var item in data)
                {
                    var newItems = new KCoberturaClientes
                    {
                        TerritoryId = item.TerritoryId,
                        Ruta = item.Ruta,
                        Ciclo = item.Ciclo,
                        CustomerType = item.CustomerType,
                        NoClientes = item.NoClientes,
                        NoClientesVistos = item.NoClientesVistos,
                        Cobertura = Extend.ToDoubleSafe(item.Cobertura)
                    };
                    currentRealm.Add(newItems);
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Builds the upload payload for one event by querying each related Realm type for rows
        /// whose event id equals EventId.
        /// </summary>
        public EventEntry GetEventToPost(string EventId)
        {
            Realm activerealm;
            // When otherRealm is set, a new instance is opened from config instead of reusing the
            // shared realm field.
            if (otherRealm != null)
            {
                activerealm = Realm.GetInstance(config);
            }
            else
            {
                activerealm = realm;
            }

            // SingleOrDefault gives null EventInfo when no event matches and throws when more than
            // one KEvent has this id.
            var info = activerealm.All<KEvent>().Where(e => e.EventId == EventId).SingleOrDefault();
            var products = activerealm.All<KEventProduct>().Where(e => e.EventId == EventId).ToList();
            var samples = activerealm.All<KEventSample>().Where(e => e.EventId == EventId).ToList();
            var materials = activerealm.All<KEventMaterial>().Where(e => e.EventId == EventId).ToList();
            var notes = activerealm.All<KEventNote>().Where(e => e.EventId == EventId).ToList();
            // Inventory rows hold the event id in event_id rather than EventId.
            var inventory = activerealm.All<KEventInventory>().Where(e => e.event_id == EventId).ToList();
            var log = activerealm.All<KEventLog>().Where(e => e.EventId == EventId).ToList();
            var baios = activerealm.All<KPromoHelperLog>().Where(e => e.EventId == EventId).ToList();
            var images = activerealm.All<KEventImages>().Where(e => e.EventId == EventId).ToList();
            var multiple = activerealm.All<KEventMultiple>().Where(e => e.EventId == EventId).ToList();
            var accompanied = activerealm.All<KEventAccompaniedBy>().Where(e => e.EventId == EventId).ToList();
            // Each child set is turned into a List with ToList, so the entry holds fixed
            // collections instead of live queries. An unknown id gives empty lists and a null
            // EventInfo.
            var eventToReturn = new EventEntry
            {
                EventInfo = info,
                ImagesData = images,
                InventoryData = inventory,
                LogData = log,
                MaterialData = materials,
                NotesData = notes,
                ProductData = products,
                PromoLogData = baios,
                SampleData = samples,
                EventMultipleData = multiple,
                EventAccompaniedData = accompanied
            };
            return eventToReturn;
        }

        /// <summary>
        /// Marks an event and its stored child records as uploaded, all in one write transaction.
        /// </summary>
        public void SaveEventUploaded(String EventId)
        {
            var currentRealm = Realm.GetInstance(config);
            using (var transaction = currentRealm.BeginWrite())
            {
                // If no KEvent has this id, info is null and setting Uploaded below throws. The
                // transaction is then disposed without commit, so no flag is changed.
                var info = currentRealm.All<KEvent>().Where(e => e.EventId == EventId).SingleOrDefault();
                var products = currentRealm.All<KEventProduct>().Where(e => e.EventId == EventId).ToList();
                var samples = currentRealm.All<KEventSample>().Where(e => e.EventId == EventId).ToList();
                var materials = currentRealm.All<KEventMaterial>().Where(e => e.EventId == EventId).ToList();
                var notes = currentRealm.All<KEventNote>().Where(e => e.EventId == EventId).ToList();
                var inventory = currentRealm.All<KEventInventory>().Where(e => e.event_id == EventId).ToList();
                var log = currentRealm.All<KEventLog>().Where(e => e.EventId == EventId).ToList();
                var baios = currentRealm.All<KPromoHelperLog>().Where(e => e.EventId == EventId).ToList();
                var images = currentRealm.All<KEventImages>().Where(e => e.EventId == EventId).ToList();
                var multiple = currentRealm.All<KEventMultiple>().Where(e => e.EventId == EventId).ToList();

                info.Uploaded = true;
                // update: true writes over the existing row instead of adding a second copy. The
                // same pattern is repeated for every child list below.
                currentRealm.Add(info, update: true);

                foreach (var tmp in products)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in samples)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in materials)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in notes)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in inventory)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in log)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in baios)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }

                foreach (var tmp in images)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }
                foreach (var tmp in multiple)
                {
                    tmp.Uploaded = true;
                    currentRealm.Add(tmp, update: true);
                }
                // Committing once makes every Uploaded flag visible together. An exception in any
                // loop above discards all of them.
                transaction.Commit();
            }
        }
    }
}
