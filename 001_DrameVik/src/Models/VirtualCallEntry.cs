/*
 * Groups one event with its related products, inventory, notes, logs, virtual survey answers, call
 * details and media, plus the matching sync log entry.
 */
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class VirtualCallEntry
    {
        public KEvent EventInfo { get; set; }
        /// <summary>
        /// None of these lists has an initializer, so each stays null until a caller assigns it.
        /// </summary>
        public List<KEventProduct> ProductData { get; set; }
        public List<KEventInventory> InventoryData { get; set; }
        public List<KEventNote> NotesData { get; set; }
        public List<KEventLog> LogData { get; set; }
        public List<KEventVirtualSuvey> EventVirtualSurveyInfo { get; set; }
        public List<KEventVirtualCallDetail> EventVirtualCallDetailInfo { get; set; }
        public List<KEventVirtualCallMedia> EventVirtualCallMediaInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
