/*
 * Reads validation events from Realm and turns them into ValidationModel rows for the list
 * screens. Both public queries load the events into memory and apply their filters with LINQ to
 * Objects. They then pass the matching events to ToModels. ToModels joins each event with its
 * customer, first territory row, call address, field configuration and status description, and
 * then sorts by the requested key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Lists the change requests (KValidationEvent) created on this device or pulled from the
    /// server, with the customer's names and address.
    /// </summary>
    public class RealmValidationRespository : RealmBaseRepository, IValidationRepository
    {
        /// <summary>
        /// A filter field narrows the list only when it is set; empty strings and a null date are
        /// ignored. The applied date is compared on the local calendar day, so an event applied
        /// late in the evening local time counts on that local day even when its UTC date is the
        /// next one.
        /// </summary>
        public List<ValidationModel> GetValidationList(ValidationModel filter, ValidationSortEnum sort = ValidationSortEnum.None, List<UserCatalogInfo> SelectedFilterItems = null)
        {
            // ToList reads every event first; the Where clauses below then run in memory on that
            // list.
            var query = _realm.All<KValidationEvent>().ToList().AsEnumerable();

            if (!string.IsNullOrEmpty(filter.CustomerId))
                query = query.Where(s => s.CustomerId == filter.CustomerId);
            if (!string.IsNullOrEmpty(filter.Type))
                query = query.Where(s => s.ValidationCode == filter.Type);
            if (!string.IsNullOrEmpty(filter.Status))
                query = query.Where(s => s.ValidationStatus == filter.Status);
            if (filter.AppliedDate.HasValue)
                query = query.Where(s => s.AppliedDate.HasValue && s.AppliedDate.Value.LocalDateTime.Date == filter.AppliedDate.Value.Date);
            // Here the selected catalogue items are compared with ValidationStatus;
            // GetValidationListbycust compares them with ValidationCode.
            if (SelectedFilterItems != null && SelectedFilterItems.Count > 0)
                query = query.Where(s => SelectedFilterItems.Exists(i => i.Code == s.ValidationStatus));

            return ToModels(query.ToList(), filter, sort);
        }

        /// <summary>
        /// The requests of one customer in one state. "AUTO" lists the ones applied automatically,
        /// which the other states leave out.
        /// </summary>
        public List<ValidationModel> GetValidationListbycust(string ID, string status, ValidationModel filter, ValidationSortEnum sort = ValidationSortEnum.None, List<UserCatalogInfo> SelectedFilterItems = null)
        {
            // Only the customer match runs in Realm before ToList; the other filters run in
            // memory.
            var query = _realm.All<KValidationEvent>().Where(s => s.CustomerId == ID).ToList().AsEnumerable();

            // AUTO is compared with Type, not with ValidationStatus. AUTO keeps only automatic
            // events. Any other non-empty status keeps events in that status and drops automatic
            // ones. A null or empty status applies no filter, so automatic events stay.
            if (status == Constants.STATUS_AUTOMATICO)
                query = query.Where(s => s.Type == Constants.STATUS_AUTOMATICO);
            else if (!string.IsNullOrEmpty(status))
                query = query.Where(s => s.ValidationStatus == status && s.Type != Constants.STATUS_AUTOMATICO);
            if (SelectedFilterItems != null && SelectedFilterItems.Count > 0)
                query = query.Where(s => SelectedFilterItems.Exists(i => i.Code == s.ValidationCode));

            // ToModels reads only the Desc flag of filter, both for the sort direction and to copy
            // it onto each row.
            return ToModels(query.ToList(), filter, sort);
        }

        /// <summary>
        /// Configurations and status entries are read once, but each event costs three more Realm
        /// lookups, so the time grows with the number of events. A missing customer, territory or
        /// address leaves those fields null. A missing configuration or status falls back to the
        /// raw FieldTable or status code.
        /// </summary>
        private List<ValidationModel> ToModels(List<KValidationEvent> validations, ValidationModel filter, ValidationSortEnum sort)
        {
            var result = new List<ValidationModel>();
            var configs = _realm.All<KValidationEventCfg>().ToList();
            // Status descriptions come only from system catalogue entries with role
            // validation_status.
            var statuses = GetSystemCatalogs("ESMX").Where(s => s.CatalogRole == "validation_status").ToList();

            foreach (var v in validations)
            {
                var customer = _realm.All<KCustomer>().Where(c => c.CustomerId == v.CustomerId).FirstOrDefault();
                // Only the customer's first territory row is used; its CallAddressId selects the
                // address shown.
                var territory = _realm.All<KCustomerTerritory>().Where(c => c.CustomerId == v.CustomerId).FirstOrDefault();
                var address = territory == null ? null : _realm.All<KAddress>().Where(a => a.AddressId == territory.CallAddressId).FirstOrDefault();
                // The configuration is matched on the event's FieldTable, not on its
                // ValidationCode.
                var cfg = configs.FirstOrDefault(c => c.Code == v.FieldTable);
                var status = statuses.FirstOrDefault(c => c.Code == v.ValidationStatus);

                result.Add(new ValidationModel
                {
                    ID = v.ValidationEventId,
                    Type = v.ValidationCode,
                    TypeDescription = v.Type,
                    Field = v.FieldTable,
                    CustomerId = v.CustomerId,
                    CType = customer?.CustomerType,
                    Name1 = customer?.Name1,
                    Name2 = customer?.Name2,
                    Name3 = customer?.Name3,
                    Name4 = customer?.Name4,
                    LineAddress1 = address?.Line1Address,
                    LineAddress2 = address?.Line2Address,
                    LineAddress3 = address?.Line3Address,
                    Title = cfg != null ? cfg.Description : v.FieldTable,
                    DetailDescription = cfg != null ? cfg.Description : v.FieldTable,
                    Note = v.Notes,
                    OldValue = v.OldValue,
                    NewValue = v.NewValue,
                    CreatedDate = v.CreatedDate.LocalDateTime,
                    AppliedDate = v.AppliedDate.HasValue ? v.AppliedDate.Value.LocalDateTime : (DateTime?)null,
                    Status = v.ValidationStatus,
                    StatusDescription = status != null ? status.Description : v.ValidationStatus,
                    ValidationApplyType = v.ValidationApplyType,
                    Desc = filter.Desc
                });
            }

            // With None, or any value not listed, the rows keep the order of the input list. When
            // sorting by AppliedDate, null dates come before every date in ascending order and
            // after them in descending order.
            switch (sort)
            {
                case ValidationSortEnum.Name:
                    result = filter.Desc ? result.OrderByDescending(s => s.FullName).ToList() : result.OrderBy(s => s.FullName).ToList();
                    break;
                case ValidationSortEnum.Date1:
                    result = filter.Desc ? result.OrderByDescending(s => s.CreatedDate).ToList() : result.OrderBy(s => s.CreatedDate).ToList();
                    break;
                case ValidationSortEnum.Date2:
                    result = filter.Desc ? result.OrderByDescending(s => s.AppliedDate).ToList() : result.OrderBy(s => s.AppliedDate).ToList();
                    break;
            }
            return result;
        }
    }
}
