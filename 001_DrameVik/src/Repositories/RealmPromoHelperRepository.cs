/*
 * ActivityCount only carries three integer counters, and RealmPromoHelperRepository's save method
 * returns true without reading or writing the realm.
 */
using Realms;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public class ActivityCount
    {
        public ActivityCount()
        {
        }
        public int Pend { get; set; }
        public int Acept { get; set; }
        public int Reject { get; set; }
    }
    public class RealmPromoHelperRepository : RealmBaseRepository,IPromoHelperRepository
    {
        public RealmPromoHelperRepository()
        {
        }
        public bool SavePromoHelperEvent(PromoHelperEventModel eventInfo)
        {
            return true;
        }
    }
}
