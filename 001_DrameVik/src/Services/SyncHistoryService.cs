using System.Linq;
using DrameVik.Models;

namespace DrameVik.Services
{
    /// <summary>
    /// Reads the local sync history (KSynchronizationHistory).
    /// </summary>
    public class SyncHistoryService : BaseService
    {
        /// <summary>
        /// The most recent sync, or null when the app has never synced. Every call opens the
        /// database again, so a row just written through another instance (the reload case, right
        /// after DBService.SaveSyncHistory) is seen too.
        /// </summary>
        public KSynchronizationHistory GetLastEvent(bool reload = false)
        {
            var realm = DBService.GetRealmInstance();
            return realm.All<KSynchronizationHistory>().ToList()
                .OrderByDescending(s => s.SynchronizationDatetime)
                .FirstOrDefault();
        }
    }
}
