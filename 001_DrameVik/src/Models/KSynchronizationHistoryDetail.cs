/*
 * Realm-persisted record for one line of a synchronization history, keyed by its own string id and
 * tied to a parent history through SynchronizationHistoryId.
 */
using Realms;

namespace DrameVik.Models
{
    /// <summary>
    /// Preserve keeps the class and its members from being stripped by the linker.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
	public class KSynchronizationHistoryDetail : RealmObject
	{
		[Realms.Preserve()]
		[PrimaryKey]
		public string SynchronizationHistoryDetailId { get; set; }

        [Realms.Preserve()]
        public string SynchronizationHistoryId { get; set; }

        [Realms.Preserve()]
        public string EntityId { get; set; }

        [Realms.Preserve()]
        public string ActionType { get; set; }

        [Realms.Preserve()]
        public string Description { get; set; }

        [Realms.Preserve()]
        public string Note { get; set; }
    }
}
