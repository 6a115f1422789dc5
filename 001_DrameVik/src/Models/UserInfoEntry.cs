/*
 * Pairs one employee record with its sync log entry.
 */
namespace DrameVik.Models
{
    public class UserInfoEntry
    {
        public KEmployee EmployeeInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
