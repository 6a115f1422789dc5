/*
 * Pairs one extra-activity record with the sync log entry kept for it.
 */
namespace DrameVik.Models
{
    public class ActivityEntry
    {
        public KExtraActivity ActivityInfo { get; set; }

        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
