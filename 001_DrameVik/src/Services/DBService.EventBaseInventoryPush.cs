/*
 * Builds SyncArray payloads from the realm holding event records whose LastUpdated or Deleted
 * stamp is at or after lastSync, tagged with the territory and the since values passed in. One
 * method collects events, event products, materials and samples, while the other collects only
 * event inventory, so callers get two separate payloads.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        public SyncArray GetEventBaseToPush(DateTimeOffset lastSync, string since, int TerritoryID)
        {
            // The territory and since values are copied onto the payload unchanged, so the
            // receiver can tell which window it covers.
            SyncArray syncArray = new SyncArray();
            syncArray.Territory = TerritoryID;
            syncArray.Since = since;
            syncArray.SinceDateTime = lastSync;
            // The >= comparison means a row stamped exactly at lastSync is sent again; a deleted
            // row qualifies by its Deleted stamp even when LastUpdated is older.
            List<KEvent> kevente = (from x in realm.All<KEvent>() where ((x.LastUpdated >= lastSync) || ((x.Deleted != null) && (x.Deleted >= lastSync))) select x).ToList();
            // An array is assigned only when its query found rows, so an empty set leaves that
            // property at its SyncArray default.
            if (kevente.Count > 0)
            {
                syncArray.EventeArray = kevente.ToArray();
            }
            List<KEventProduct> keventsprods = (from x in realm.All<KEventProduct>() where ((x.LastUpdated >= lastSync) || ((x.Deleted != null) && (x.Deleted >= lastSync))) select x).ToList();
            if (keventsprods.Count > 0)
            {
                syncArray.EventProductArray = keventsprods.ToArray();
            }
            List<KEventMaterial> keventsmats = (from x in realm.All<KEventMaterial>() where ((x.LastUpdated >= lastSync) || ((x.Deleted != null) && (x.Deleted >= lastSync))) select x).ToList();
            if (keventsmats.Count > 0)
            {
                syncArray.EventMaterialArray = keventsmats.ToArray();
            }
            List<KEventSample> keventssamples = (from x in realm.All<KEventSample>() where ((x.LastUpdated >= lastSync) || ((x.Deleted != null) && (x.Deleted >= lastSync))) select x).ToList();
            if (keventssamples.Count > 0)
            {
                syncArray.EventSampleArray = keventssamples.ToArray();
            }
            return syncArray;
        }
        /// <summary>
        /// Uses the same change filter as GetEventBaseToPush but fills only EventInventoryArray.
        /// </summary>
        public SyncArray GetEventinventoryToPush(DateTimeOffset lastSync, string since, int TerritoryID)
        {
            SyncArray syncArray = new SyncArray();
            syncArray.Territory = TerritoryID;
            syncArray.Since = since;
            syncArray.SinceDateTime = lastSync;
            // Rows are pushed whatever their inventory, so a row at zero stock is included when it
            // was updated or deleted since lastSync.
            List<KEventInventory> kevents = (from x in realm.All<KEventInventory>() where ((x.LastUpdated >= lastSync) || ((x.Deleted != null) && (x.Deleted >= lastSync))) select x).ToList();
            if (kevents.Count > 0)
            {
                syncArray.EventInventoryArray = kevents.ToArray();
            }
            return syncArray;
        }
    }
}
