/*
 * Bundles an array of to-do modules with the sync log entry that accompanies them.
 */
namespace DrameVik.Models
{
    public class ToDoModuleEntry
    {
        public KToDoModule[] ToDoModuleInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
