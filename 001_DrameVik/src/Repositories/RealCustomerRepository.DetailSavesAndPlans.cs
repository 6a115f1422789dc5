/*
 * Writes the detail collections edited with a customer (addresses, phones, call plans, parameters,
 * schedules and notes), requests status changes, stores GPS points, moves call plans and builds
 * the plan calendar list. The detail savers add rows to the realm, so they must run inside an open
 * write transaction. Each saver skips untouched items and items that are both new and deleted,
 * then upserts through Store, which stamps both update fields and clears Uploaded. For existing
 * customers, each saver appends validation ids to a list the caller passes in. The public save
 * methods open their own transaction, add a validation and an entity log, and commit. The calendar
 * methods compute each active plan's date from cycle weeks or cycle days and hand it to PlanList,
 * which joins, filters and sorts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.Services;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        #region Detail collections saved with the customer

        /// <summary>
        /// For example, "12" gives 12, while "0", "", "abc" and null all give null, because
        /// TryParse fails or the value is zero.
        /// </summary>
        private static int? ToNullableInt(string value)
        {
            int i;
            return int.TryParse(value, out i) && i != 0 ? i : (int?)null;
        }

        /// <summary>
        /// Stamps a row as changed here and not yet uploaded, and stores it. The rows are of
        /// different Realm classes with the same change fields, hence dynamic.
        /// </summary>
        private void Store(dynamic row, DateTimeOffset now)
        {
            row.LastUpdated = now;
            row.ClientLastUpdated = now;
            row.Uploaded = false;
            // With a dynamic argument the Add overload binds at runtime to the row's actual class.
            // A row lacking LastUpdated, ClientLastUpdated or Uploaded fails at runtime rather
            // than at compile time.
            _realm.Add(row, update: true);
        }

        /// <summary>
        /// The same for a detail row that a deletion makes INAC.
        /// </summary>
        private void Store(dynamic row, DateTimeOffset now, bool deleted)
        {
            // Deleted is stamped only on deletion. A row saved as active keeps whatever Deleted
            // value it already had.
            row.Status = deleted ? Constants.STATUS_INAC : Constants.STATUS_ACT;
            if (deleted)
                row.Deleted = now;
            Store(row, now);
        }

        /// <summary>
        /// Passes " " as the forward and restore statements, and turns null old or new values into
        /// "". The new event's id is appended to validationIds so the caller's entity log can
        /// reference it.
        /// </summary>
        private void AddValidation(List<string> validationIds, string customerId, string code, string table, string oldValue, string newValue)
        {
            var v = CreateValidation(" ", " ", oldValue ?? "", newValue ?? "", false, customerId, code, "", table, Constants.VAL_APPLY_STANDARD, oldValue ?? "", newValue ?? "");
            _realm.Add(v);
            validationIds.Add(v.ValidationEventId);
        }

        /// <summary>
        /// Addresses hang from the customer through ADDR relations. A deleted address has its
        /// relation set INAC; the main one (EsPrincipal) becomes the territory's call address.
        /// </summary>
        private void SaveAddresses(List<CustomerAddressModel> addresses, string customerId, string type, int territoryId, DateTimeOffset now, KCustomerTerritory ct, List<string> validationIds)
        {
            // A null list means there is nothing to save.
            if (addresses == null)
                return;
            foreach (var item in addresses)
            {
                // Unchanged addresses are skipped, except one marked EsPrincipal that is not yet
                // the territory's CallAddressId. That address is processed so the call address can
                // move to it.
                if (!item.IsNew && !item.IsEdited && !item.Deleted && !(item.EsPrincipal && ct.CallAddressId != item.Address_id))
                    continue;
                // An address added and then deleted was never stored, so it is dropped.
                if (item.IsNew && item.Deleted)
                    continue;

                // A new address is keyed by its InternalId, so the lookup below can create or find
                // it under that id.
                string addressId = item.IsNew ? item.InternalId : item.Address_id;
                var address = _realm.All<KAddress>().Where(s => s.AddressId == addressId).FirstOrDefault() ?? new KAddress { AddressId = addressId };
                // Captures the text before any field is overwritten, for the validation's old
                // value.
                string before = address.Line1Address + " " + address.Line2Address + " " + address.Line3Address;
                address.AddressType = item.addrtype;
                address.Line1Address = item.Line1;
                address.Line2Address = item.Line2;
                address.Line3Address = item.Line3;
                address.Reference = item.Reference;
                // Zero or unparsable ids are stored as null.
                address.CountryId = ToNullableInt(item.country_id);
                address.StateId = ToNullableInt(item.state_id);
                address.CityId = ToNullableInt(item.city_id);
                address.MunicipalityId = ToNullableInt(item.municipality_id);
                address.ZoneId = ToNullableInt(item.zone_id);
                address.PostalCodeId = ToNullableInt(item.cp_id);
                address.BrickId = ToNullableInt(item.brick_id);
                address.ExternalId1 = item.external_id_1;
                Store(address, now);

                // The relation is looked up by parent customer, address and type ADDR. If none
                // exists, it is created with a fresh GUID and the creating territory.
                var relation = _realm.All<KCustomerRelation>().Where(s => s.ParentCustomerId == customerId && s.AddressId == addressId && s.RelationType == "ADDR").FirstOrDefault()
                    ?? new KCustomerRelation { CustomerRelationId = Guid.NewGuid().ToString(), ParentCustomerId = customerId, AddressId = addressId, RelationType = "ADDR", CreatorTerritoryId = territoryId };
                // Deleting marks only the relation INAC. The address row was stored above without
                // a status change.
                Store(relation, now, item.Deleted);

                // ct is only modified in place here and is not passed to Store.
                if (item.EsPrincipal && !item.Deleted)
                    ct.CallAddressId = addressId;
                // No validation is recorded while the territory row is STATUS_NEW. The code is the
                // type followed by UPDADD, for example "DCTR" gives "DCTRUPDADD".
                if (ct.Status != Constants.STATUS_NEW)
                    AddValidation(validationIds, customerId, type + "UPDADD", "address", item.IsNew ? "" : before.Trim(), item.Deleted ? "" : (item.Line1 + " " + item.Line2 + " " + item.Line3).Trim());
            }
        }

        private void SavePhones(List<CustomerPhoneModel> phones, string customerId, DateTimeOffset now)
        {
            if (phones == null)
                return;
            // Processes new rows that are not deleted, and existing rows that were edited or
            // deleted. Phones record no validations.
            foreach (var item in phones.Where(p => (p.IsNew && !p.Deleted) || (!p.IsNew && (p.IsEdited || p.Deleted))))
            {
                // A new phone gets a fresh GUID, so the lookup below finds nothing and a new
                // KPhone is built.
                string phoneId = item.IsNew ? Guid.NewGuid().ToString() : item.phone_id;
                var phone = _realm.All<KPhone>().Where(s => s.PhoneId == phoneId).FirstOrDefault() ?? new KPhone { PhoneId = phoneId, CustomerId = customerId };
                phone.PhoneType = item.phone_type;
                phone.PhoneOwner = item.phone_owner;
                phone.Code = item.Code;
                phone.Number = item.Number;
                phone.Extension = item.extension;
                phone.Notes = item.notes;
                Store(phone, now, item.Deleted);
            }
        }

        private void SavePlans(List<CustomerPlanModel> plans, string customerId, string type, int territoryId, DateTimeOffset now, List<string> validationIds, bool isNew)
        {
            if (plans == null)
                return;
            foreach (var item in plans)
            {
                // An empty ID counts as added. An ID not found in the realm also counts as added
                // and is kept as the new row's key.
                var plan = string.IsNullOrEmpty(item.ID) ? null : _realm.All<KCustomerCallPlan>().Where(s => s.CustomerCallPlanId == item.ID).FirstOrDefault();
                bool added = plan == null;
                if (added && item.Deleted)
                    continue;
                // An existing plan that was neither edited nor deleted is left alone.
                if (!added && !item.IsEdited && !item.Deleted)
                    continue;
                // The old plan's text is taken before the fields below overwrite it.
                string before = added ? "" : string.Format("Semana:{0},Día:{1},Hora:{2}", plan.CallWeek, plan.CallDay, plan.CallHour);
                if (added)
                    plan = new KCustomerCallPlan { CustomerCallPlanId = string.IsNullOrEmpty(item.ID) ? Guid.NewGuid().ToString() : item.ID, CustomerId = customerId, TerritoryId = territoryId };
                plan.CallWeek = item.call_week;
                plan.CallDay = item.call_day;
                plan.CallHour = item.call_hour;
                plan.EventContact = item.event_contact;
                plan.VirtualCall = item.PlanVirtualCall;
                int day;
                // PlanDay changes only when the model's value parses. Otherwise the row keeps its
                // earlier day.
                if (int.TryParse(item.PlanDay, out day))
                    plan.PlanDay = day;
                Store(plan, now, item.Deleted);

                // Validations are recorded only when the customer is not new. For example, with
                // type "PHAR", a deleted plan gives "PHARINACAUTMPLN", an added plan "PHARUPDNEW"
                // and an edited plan "PHARUPDAUTMPLN".
                if (!isNew)
                {
                    string code = item.Deleted ? "INACAUTMPLN" : added ? "UPDNEW" : "UPDAUTMPLN";
                    string after = item.Deleted ? "" : string.Format("Semana:{0},Día:{1},Hora:{2}", item.call_week, item.call_day, item.call_hour);
                    AddValidation(validationIds, customerId, type + code, "customer_call_plan", before, after);
                }
            }
        }

        private void SaveParameters(List<CustomerParameterModel> parameters, string customerId, string type, int territoryId, DateTimeOffset now, List<string> validationIds, bool isNew)
        {
            if (parameters == null)
                return;
            // Uses the same row selection as phones, and a new parameter likewise gets a fresh
            // GUID.
            foreach (var item in parameters.Where(p => (p.IsNew && !p.Deleted) || (!p.IsNew && (p.IsEdited || p.Deleted))))
            {
                string id = item.IsNew ? Guid.NewGuid().ToString() : item.customerparametervalueid;
                var value = _realm.All<KCustomerParameterValue>().Where(s => s.CustomerParameterValueId == id).FirstOrDefault()
                    ?? new KCustomerParameterValue { CustomerParameterValueId = id, CustomerId = customerId, TerritoryId = territoryId };
                // The old value is the previous ParameterValueId as text, and is empty for new
                // parameters.
                string before = item.IsNew ? "" : value.ParameterValueId.ToSafeStringOrEmpty();
                value.ParameterId = ToNullableInt(item.Parameterid);
                value.ParameterValueId = ToNullableInt(item.Parametervalueid);
                Store(value, now, item.Deleted);

                if (!isNew)
                {
                    // The code comes from the item's flags: INACPAR for deleted, NEWPAR for new
                    // and UPDPAR otherwise, prefixed by the customer type.
                    string code = item.Deleted ? "INACPAR" : item.IsNew ? "NEWPAR" : "UPDPAR";
                    AddValidation(validationIds, customerId, type + code, "customer_parameter_value", before, item.Deleted ? "" : item.Parametervalueid);
                }
            }
        }

        private void SaveSchedules(List<CustomerScheduleModel> schedules, string customerId, int territoryId, DateTimeOffset now)
        {
            if (schedules == null)
                return;
            // Every schedule in the list is stored and restamped, whether or not it changed.
            foreach (var item in schedules)
            {
                var schedule = string.IsNullOrEmpty(item.ID) ? null : _realm.All<KCustomerSchedule>().Where(s => s.CustomerScheduleId == item.ID).FirstOrDefault();
                if (schedule == null && item.Deleted)
                    continue;
                if (schedule == null)
                    schedule = new KCustomerSchedule { CustomerScheduleId = string.IsNullOrEmpty(item.ID) ? Guid.NewGuid().ToString() : item.ID, CustomerId = customerId, TerritoryId = territoryId };
                schedule.AddressId = item.AddressId;
                schedule.ScheduleOwner = item.ScheduleOwner;
                schedule.ScheduleType = item.ScheduleType;
                schedule.BestWeek = item.BestWeek;
                schedule.BestDay = item.BestDay;
                schedule.StartTime = item.StartTime;
                schedule.EndTime = item.EndTime;
                if (item.Deleted)
                    schedule.Deleted = now;
                // This uses the Store overload without the deleted flag, so Status is untouched
                // and a deletion shows only through the Deleted stamp.
                Store(schedule, now);
            }
        }

        private void SaveNotes(List<CustomerNoteModel> notes, string customerId, int territoryId, DateTimeOffset now)
        {
            if (notes == null)
                return;
            // Every note is stored and restamped. Only new notes get DateNote.
            foreach (var item in notes)
            {
                var note = string.IsNullOrEmpty(item.ID) ? null : _realm.All<KCustomerNote>().Where(s => s.CustomerNoteId == item.ID).FirstOrDefault();
                if (note == null && item.Deleted)
                    continue;
                if (note == null)
                {
                    note = new KCustomerNote { CustomerNoteId = string.IsNullOrEmpty(item.ID) ? Guid.NewGuid().ToString() : item.ID, CustomerId = customerId, TerritoryId = territoryId, DateNote = now };
                    // With ForceTimeZone on, new notes also keep the device zone hour and the UTC
                    // time, which GetCustomerNotes later uses to rebuild the event date.
                    if (Global.Default.ForceTimeZone)
                    {
                        note.TimeZoneHour = Global.Default.LocalZoneHour;
                        note.UtcDateNote = DateTime.Now.ToUniversalTime();
                    }
                }
                note.Note = item.Note;
                note.NoteType = item.Type;
                note.NoteSubtype = item.SubType;
                Store(note, now, item.Deleted);
            }
        }

        #endregion

        #region Status, GPS and plan saves

        /// <summary>
        /// Returns the customer's row for the session territory, or null when the customer is not
        /// in that territory.
        /// </summary>
        private KCustomerTerritory SessionTerritoryRow(string customerId)
        {
            int territoryId = Global.Default.Sesion.TerritoryID;
            return _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customerId && s.TerritoryId == territoryId).FirstOrDefault();
        }

        /// <summary>
        /// Returns "" when no customer has that id.
        /// </summary>
        private string CustomerTypeOf(string customerId)
        {
            var c = _realm.All<KCustomer>().Where(s => s.CustomerId == customerId).FirstOrDefault();
            return c != null ? c.CustomerType : "";
        }

        /// <summary>
        /// Stores the customer's GPS point on its territory row and logs CGPS.
        /// </summary>
        public bool SaveCustomerGps(string CustomerId, Coordinates coordinates)
        {
            // Null coordinates pass null for both values, which clears the point just like
            // DeleteCustomerGps.
            return SetCustomerGps(CustomerId, coordinates?.Latitude, coordinates?.Longitude);
        }

        public bool DeleteCustomerGps(string CustomerId)
        {
            return SetCustomerGps(CustomerId, null, null);
        }

        /// <summary>
        /// When there is no territory row, the early return disposes the transaction uncommitted
        /// and returns false. Otherwise the point is stored, a CGPS entity log carrying the
        /// customer type is added, and the method returns true.
        /// </summary>
        private bool SetCustomerGps(string customerId, double? latitude, double? longitude)
        {
            var now = DateTime.Now.ToTimeOffset();
            using (var transaction = _realm.BeginWrite())
            {
                var ct = SessionTerritoryRow(customerId);
                if (ct == null)
                    return false;
                ct.GeoLatitude = latitude;
                ct.GeoLongitud = longitude;
                Store(ct, now);
                _realm.Add(CreateEntityLog(Constants.SYNC_GPS_CLIENTE, CustomerTypeOf(customerId), customerId));
                transaction.Commit();
            }
            return true;
        }

        /// <summary>
        /// Asks for the customer's inactivation: a pending INAC validation on its territory row
        /// (reason and text as its note), logged as CINA. The status changes when the request is
        /// approved and comes back in a pull.
        /// </summary>
        public bool SaveInactivation(string customerId, string reason, string text)
        {
            return SaveStatusRequest(customerId, reason, text, Constants.STATUS_INAC, "INACCUST", Constants.SYNC_INACTIVAR_CLIENTE);
        }

        public bool SaveReactivation(string customerId, string reason, string text = "")
        {
            return SaveStatusRequest(customerId, reason, text, Constants.STATUS_REACT, "REACCUST", Constants.SYNC_REACTIVAR_CLIENTE);
        }

        /// <summary>
        /// The territory row's Status is not changed here. The row is only restamped so it is
        /// uploaded along with the request.
        /// </summary>
        private bool SaveStatusRequest(string customerId, string reason, string text, string newStatus, string code, string syncType)
        {
            var now = DateTime.Now.ToTimeOffset();
            using (var transaction = _realm.BeginWrite())
            {
                var ct = SessionTerritoryRow(customerId);
                if (ct == null)
                    return false;
                string type = CustomerTypeOf(customerId);
                // For example, reason "R1" and text "closed" give the note "R1 closed". An empty
                // text leaves the reason alone.
                string note = string.IsNullOrEmpty(text) ? reason : reason + " " + text;
                var v = CreateValidation(" ", " ", ct.Status, newStatus, false, customerId, type + code, note, "customer_territory", Constants.VAL_APPLY_STANDARD, ct.Status, reason);
                // Type and ValidationCode of the event are both overwritten with the requested
                // status.
                v.Type = v.ValidationCode = newStatus;
                _realm.Add(v);
                Store(ct, now);
                _realm.Add(CreateEntityLog(syncType, type, customerId, new List<string> { v.ValidationEventId }));
                transaction.Commit();
            }
            return true;
        }

        /// <summary>
        /// Moves (or adds) a call plan to the week and weekday of dt in the current cycle, logged
        /// as CRSC with a validation of the change.
        /// </summary>
        public bool SaveCustomerPlan(CustomerPlanModel info, DateTime dt)
        {
            // Finds the cycle week whose local start and end dates enclose dt, both ends
            // inclusive. If no week does, the method returns false before any transaction is
            // opened.
            var now = DateTime.Now.ToTimeOffset();
            var week = _realm.All<KCycleWeek>().Where(s => s.CycleId == Global.Default.Sesion.CycleID).ToList()
                .Where(s => s.StartDate.HasValue && s.EndDate.HasValue && s.StartDate.Value.LocalDateTime.Date <= dt.Date && s.EndDate.Value.LocalDateTime.Date >= dt.Date).FirstOrDefault();
            if (week == null)
                return false;
            string callWeek = week.Week.ToString();
            // DayOfWeek numbers Sunday as 0, so it is remapped to give Monday 1 through Sunday 7.
            // For example, a Sunday stores "7".
            string callDay = ((int)dt.DayOfWeek == 0 ? 7 : (int)dt.DayOfWeek).ToString();

            using (var transaction = _realm.BeginWrite())
            {
                string type = CustomerTypeOf(info.CustomerId);
                var plan = _realm.All<KCustomerCallPlan>().Where(s => s.CustomerCallPlanId == info.ID).FirstOrDefault();
                string before = plan == null ? "" : string.Format("Semana:{0},Día:{1},Hora:{2}", plan.CallWeek, plan.CallDay, plan.CallHour);
                // A null info.ID gets a fresh GUID, and the new plan is created as STATUS_ACT.
                if (plan == null)
                    plan = new KCustomerCallPlan { CustomerCallPlanId = info.ID ?? Guid.NewGuid().ToString(), CustomerId = info.CustomerId, TerritoryId = Global.Default.Sesion.TerritoryID, Status = Constants.STATUS_ACT };
                plan.CallWeek = callWeek;
                plan.CallDay = callDay;
                plan.CallHour = info.call_hour;
                Store(plan, now);

                string after = string.Format("Semana:{0},Día:{1},Hora:{2}", callWeek, callDay, info.call_hour);
                // The code is UPDNEW when no earlier plan existed and UPDAUTMPLN otherwise,
                // prefixed by the customer type.
                var v = CreateValidation(" ", " ", before, after, false, info.CustomerId, type + (before == "" ? "UPDNEW" : "UPDAUTMPLN"), "", "customer_call_plan", Constants.VAL_APPLY_STANDARD, before, after);
                _realm.Add(v);
                _realm.Add(CreateEntityLog(Constants.SYNC_PLAN_REAGENDADO, "", info.CustomerId, new List<string> { v.ValidationEventId }));
                transaction.Commit();
            }
            return true;
        }

        #endregion

        #region Plan calendar

        /// <summary>
        /// The customers of the session territory placed on the calendar by their active call
        /// plans (week and weekday of the current cycle). filter.StartSearchDate/EndSearchDate
        /// narrow the dates, filter.Name1 the names, filter.CustomerType the type.
        /// </summary>
        public List<CustomerModel> GetCustomerListInPlan(CustomerModel filter, CustomerSearchAdvancedModel advanced = null, bool threading = false)
        {
            // A caller on another thread (threading) reads through its own instance.
            var realm = threading ? Realms.Realm.GetInstance(config) : _realm;
            // The cycle's weeks are loaded once and reused for every plan.
            var weeks = realm.All<KCycleWeek>().Where(s => s.CycleId == Global.Default.Sesion.CycleID).ToList();
            return PlanList(realm, filter, plan =>
            {
                int w, d;
                var week = int.TryParse(plan.CallWeek, out w) ? weeks.FirstOrDefault(s => s.Week == w) : null;
                // Returning null drops the plan from the list. This happens when the week is
                // unknown or has no StartDate, or when CallDay is unparsable or below 1.
                if (week == null || !week.StartDate.HasValue || !int.TryParse(plan.CallDay, out d) || d < 1)
                    return null;
                // CallDay is the weekday (1 Monday to 7 Sunday) as SaveCustomerPlan stores it.
                var start = week.StartDate.Value.LocalDateTime.Date;
                // This is the offset from the week's start to the plan's weekday. For example,
                // with a Wednesday start (3) and CallDay 1, (1 - 3 + 7) % 7 = 5, which is the
                // following Monday. CallDay 3 gives 0, the start itself. The result always lies 0
                // to 6 days after the start.
                return start.AddDays((d - ((int)start.DayOfWeek == 0 ? 7 : (int)start.DayOfWeek) + 7) % 7);
            });
        }

        /// <summary>
        /// The same list for plans kept by cycle day (PlanDay is the KCycleDayPlanning day number).
        /// </summary>
        public List<CustomerModel> GetCustomerListInPlanByDay(CustomerModel filter, CustomerSearchAdvancedModel advanced = null, bool threading = false)
        {
            var realm = threading ? Realms.Realm.GetInstance(config) : _realm;
            var days = realm.All<KCycleDayPlanning>().Where(s => s.CycleId == Global.Default.Sesion.CycleID).ToList();
            return PlanList(realm, filter, plan =>
            {
                // Matches the plan's PlanDay to a planning row's DayNo. An unmatched plan yields
                // null and is skipped.
                var day = days.FirstOrDefault(s => s.DayNo == plan.PlanDay);
                return day == null ? (DateTime?)null : day.Date.ToSafeDateTime2().Date;
            });
        }

        /// <summary>
        /// Loads the session territory's active plans, its territory rows and all customers into
        /// memory, then matches rows by CustomerId, taking the first match. A customer with several
        /// plans appears once per plan.
        /// </summary>
        private List<CustomerModel> PlanList(Realms.Realm realm, CustomerModel filter, Func<KCustomerCallPlan, DateTime?> dateOf)
        {
            int territoryId = Global.Default.Sesion.TerritoryID;
            var plans = realm.All<KCustomerCallPlan>().Where(s => s.TerritoryId == territoryId && s.Status == Constants.STATUS_ACT).ToList();
            var territories = realm.All<KCustomerTerritory>().Where(s => s.TerritoryId == territoryId).ToList();
            var customers = realm.All<KCustomer>().ToList();
            var result = new List<CustomerModel>();

            foreach (var plan in plans)
            {
                var t = territories.FirstOrDefault(s => s.CustomerId == plan.CustomerId);
                var c = customers.FirstOrDefault(s => s.CustomerId == plan.CustomerId);
                var date = dateOf(plan);
                // A plan without a territory row, a customer or a date is skipped.
                if (t == null || c == null || date == null)
                    continue;
                if (!string.IsNullOrEmpty(filter.CustomerType) && c.CustomerType != filter.CustomerType)
                    continue;
                if (!string.IsNullOrEmpty(filter.Status) && t.Status != filter.Status)
                    continue;

                TimeSpan hour;
                // CallHour is read as hours and minutes, so "0930" adds 09:30. A null or
                // unparsable hour places the call at midnight.
                var planned = date.Value + (TimeSpan.TryParseExact(plan.CallHour ?? "", "hhmm", null, out hour) ? hour : TimeSpan.Zero);
                // Both search bounds are inclusive and compare the full planned date and time.
                if (filter.StartSearchDate.HasValue && planned < filter.StartSearchDate.Value)
                    continue;
                if (filter.EndSearchDate.HasValue && planned > filter.EndSearchDate.Value)
                    continue;

                var model = new CustomerModel
                {
                    ID = c.CustomerId,
                    Name1 = c.Name1,
                    Name2 = c.Name2,
                    Name3 = c.Name3,
                    Name4 = c.Name4,
                    CustomerType = c.CustomerType,
                    Status = t.Status,
                    Category = t.CurrentCategory,
                    CallGoal = t.CallGoal,
                    AddressId = t.CallAddressId,
                    TerritoryId = t.TerritoryId,
                    VirtualCall = t.VirtualCall,
                    PlanInCalendarDay = planned,
                    CustomerPlanId = plan.CustomerCallPlanId
                };
                // The name filter runs after the model is built because it reads NameDescription2.
                // Both sides are lowercased, so the match ignores case.
                if (!string.IsNullOrEmpty(filter.Name1) && !(model.NameDescription2 ?? "").ToLower().Contains(filter.Name1.ToLower()))
                    continue;
                result.Add(model);
            }
            // The list is sorted by planned date and time.
            return result.OrderBy(s => s.PlanInCalendarDay).ToList();
        }

        #endregion
    }
}
