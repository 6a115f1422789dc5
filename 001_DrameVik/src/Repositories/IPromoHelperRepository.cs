/*
 * Declares one operation that saves a PromoHelperEventModel and reports success.
 */
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IPromoHelperRepository
    {
        bool SavePromoHelperEvent(PromoHelperEventModel eventInfo);
    }

}
