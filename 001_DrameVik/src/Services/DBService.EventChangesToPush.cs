/*
 * Gathers event records and their product, material, sample, note and image records that changed
 * or were deleted at or after lastSync from the Realm database into one SyncArray for pushing. The
 * SyncArray carries the territory, the since text and lastSync. All six record types go through
 * the same filter, and each array is filled only when something matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// The since string is stored as given next to lastSync; the method neither parses it nor
        /// checks that it agrees with lastSync.
        /// </summary>
        public SyncArray GetEventObjectsToPush(DateTimeOffset lastSync, string since, int TerritoryID)
        {
            SyncArray SyncArray = new SyncArray();
            SyncArray.Territory = TerritoryID;
            SyncArray.Since = since;
            SyncArray.SinceDateTime = lastSync;
            //EVENTS
            List<KEvent> rEventList;
            // A record qualifies if LastUpdated is at or after lastSync, or if Deleted is set and
            // at or after lastSync. So deletions are pushed too: with lastSync at 10:00,
            // LastUpdated at 09:00 and Deleted at 10:05, the record is included.
            rEventList = realm.All<KEvent>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            // When no events match, EventeArray is not assigned and keeps whatever SyncArray's
            // constructor gave it; the same holds for the other five arrays below.
            if (rEventList.Count > 0)
                SyncArray.EventeArray = rEventList.ToArray();

            //EVENT PRODUCTS
            List<KEventProduct> rEventeProductList;
            rEventeProductList = realm.All<KEventProduct>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            if (rEventeProductList.Count > 0)
                SyncArray.EventProductArray = rEventeProductList.ToArray();

            //EVENT MATERIALS
            List<KEventMaterial> rEventMaterialList;
            rEventMaterialList = realm.All<KEventMaterial>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            if (rEventMaterialList.Count > 0)
                SyncArray.EventMaterialArray = rEventMaterialList.ToArray();

            //EVENT SAMPLES
            List<KEventSample> rEventSampleList;
            rEventSampleList = realm.All<KEventSample>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            if (rEventSampleList.Count > 0)
                SyncArray.EventSampleArray = rEventSampleList.ToArray();

            //EVENT NOTES
            List<KEventNote> rEventNoteList;
            rEventNoteList = realm.All<KEventNote>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            if (rEventNoteList.Count > 0)
                SyncArray.EventNoteArray = rEventNoteList.ToArray();

            //EVENT IMAGES
            List<KEventImages> rEventImagesList;
            rEventImagesList = realm.All<KEventImages>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted != null && x.Deleted >= lastSync))).ToList();
            if (rEventImagesList.Count > 0)
                SyncArray.EventImagesArray = rEventImagesList.ToArray();

            // The filled SyncArray is returned even if no category matched, so callers get the
            // territory and since values either way.
            return SyncArray;
        }
    }
}
