/*
 * Declares extra-activity access: a filtered list whose sort defaults to
 * ExtraActivitySortEnum.None, a save that returns bool, type and subtype catalogs, and activity
 * counts.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IExtraActivityRepository
    {
        List<ExtraActivityModel> GetExtraActivityList(ExtraActivityModel filter, ExtraActivitySortEnum sort = ExtraActivitySortEnum.None);
        bool SaveExtraActivity(ExtraActivityModel activity);
        List<UserCatalogInfo> GetActivityTypeCatalog();
        List<UserCatalogInfo> GetActivitySubTypeCatalog(string type);

        List<ActivityCount> GetActivityCounts();
    }
}
