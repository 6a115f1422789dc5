/*
 * Pairs one customer contact log record with its entity sync log entry.
 */
namespace DrameVik.Models
{
    public class CustomerContactLogEntry
    {
        public KCustomerContactLog CustomerContactLog { get; set; }

        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
