/*
 * Pairs one message with a sync log entry.
 */
namespace DrameVik.Models
{
    public class MessageEntry
    {
        public KMessage MessageInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
