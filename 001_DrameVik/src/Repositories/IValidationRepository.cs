/*
 * Declares two validation list queries. The second adds an ID and a status before the shared
 * filter, sort and selected-items parameters, whose defaults are ValidationSortEnum.None and null.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IValidationRepository
    {
        List<ValidationModel> GetValidationList(ValidationModel filter, ValidationSortEnum sort = ValidationSortEnum.None, System.Collections.Generic.List<UserCatalogInfo> SelectedFilterItems = null);

        List<ValidationModel> GetValidationListbycust(string ID, string status,  ValidationModel filter, ValidationSortEnum sort = ValidationSortEnum.None, System.Collections.Generic.List<UserCatalogInfo> SelectedFilterItems = null);
    }
}
