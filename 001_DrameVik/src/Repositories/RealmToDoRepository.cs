using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public class RealmToDoRepository : RealmBaseRepository, ITodoRepository
    {
        public RealmToDoRepository()
        {
        }

        /// <summary>
        /// Completion note types come from the same catalog role that GetToDoList uses to fill
        /// CompletedNoteTypeDescription; here they are ordered by SortOrder.
        /// </summary>
        public List<UserCatalogInfo> GetCompleteActivityCatalog()
        {
            return GetUserCatalogs("ESMX").Where(s =>
                 s.CatalogRole == "completed_note_type").OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// filter.Status is always matched exactly, while filter.Desc only sets the sort direction.
        /// </summary>
        public List<ToDoModel> GetToDoList(ToDoModel filter, ToDoSortEnum sort, bool onlyInForce = false)
        {
            var todos = new List<ToDoModel>();
            var desc = filter.Desc;

            // The default date predicate excludes only records whose TerritoryId is 0, so without
            // a range or onlyInForce no date filtering happens.
            Expression<Func<KToDoModule, bool>> date = q => q.TerritoryId != 0;

            // A range needs both dates. With only one set, the range is ignored and onlyInForce or
            // the default applies. A task passes only if its whole period lies inside the range.
            if (filter.StartDate != null && filter.EndDate != null)
            {
                var d1 = filter.StartDate.Value;
                var d2 = filter.EndDate.Value;
                date = q => q.StartDate >= d1 && q.EndDate <= d2;
            }
            else if (onlyInForce)
            {
                // A task is in force when its period covers today's date at midnight.
                var dtNot = DateTime.Now.Date.ToTimeOffset();
                date = s => s.StartDate <= dtNot && s.EndDate >= dtNot;
            }

            // This predicate matches every CustomerId, so Where(customer) can always be chained
            // even when no customer is given.
            Expression<Func<KToDoModule, bool>> customer = q => q.CustomerId != "" || q.CustomerId == "";

            if (!string.IsNullOrEmpty(filter.CustomerId))
            {
                customer = s => s.CustomerId == filter.CustomerId;
            }

            // The three catalog lists are loaded once before the loop, and each record then looks
            // up its descriptions in memory.
            var types = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "To_do_type").ToList();

            var typesSubTypes = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "To_do_subtype").ToList();

            var completedNoteTypes = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "completed_note_type")
                .ToList();

            foreach (var item in _realm.All<KToDoModule>()
                  .Where(s => s.Status == filter.Status)
                  .Where(date)
                  .Where(customer).ToList())
            {

                var customerName = "--";

                // SingleOrDefault throws if two KCustomer rows share the CustomerId. If none
                // matches, the name stays "--".
                var realCustomer = _realm.All<KCustomer>().Where(s => s.CustomerId == item.CustomerId).SingleOrDefault();

                if (realCustomer != null)
                {
                    // The CustomerModel is built only to reuse its name formatting: IsAPerson
                    // chooses NameDescription2 over NameDescription4.
                    var cModel = new CustomerModel();
                    cModel.Name1 = realCustomer.Name1;
                    cModel.Name2 = realCustomer.Name2;
                    cModel.Name3 = realCustomer.Name3;
                    cModel.Name4 = realCustomer.Name4;
                    cModel.CustomerType = realCustomer.CustomerType;

                    if (cModel.IsAPerson)
                        customerName = cModel.NameDescription2;
                    else
                        customerName = cModel.NameDescription4;
                }

                var typeDescription = string.Empty;
                var subType2Description = string.Empty;

                // Take(1) before SingleOrDefault picks the first of any duplicated codes instead
                // of throwing.
                var type = (from s in types where s.Code == item.Type select s).Take(1).SingleOrDefault();

                if (type != null)
                    typeDescription = type.Description;

                if (type != null)
                {
                    // A subtype must match both its own code and an Extra equal to the parent type
                    // code. The same subtype code under two types therefore resolves separately.
                    // Without a resolved type, the subtype description stays empty.
                    var subType = (from s in typesSubTypes where s.Code == item.Subtype && s.Extra == type.Code select s).Take(1).SingleOrDefault();
                    if (subType != null)
                        subType2Description = subType.Description;
                }

                var completedNoteTypeDescription = string.Empty;

                var completedNoteType = (from s in completedNoteTypes where s.Code == item.CompletedNoteType select s).Take(1).SingleOrDefault();

                if (completedNoteType != null)
                    completedNoteTypeDescription = completedNoteType.Description;

                var toDo = new ToDoModel
                {
                    ID = item.ToDoModuleId,
                    ToDoDescription = item.ToDoDescription,
                    Type = item.Type,
                    TypeDescription = typeDescription,
                    Subtype = item.Subtype,
                    SubTypeDescription = subType2Description,
                    CreatedNote = item.CreatedNote,
                    CustomerId = item.CustomerId,
                    CustomerName = customerName,
                    Status = item.Status,
                    Description = item.Description,
                    CompletedNoteType = item.CompletedNoteType,
                    CompletedNote = item.CompletedNote,
                    CompletedNoteTypeDescription = completedNoteTypeDescription
                };

                if (!Global.Default.ForceTimeZone)
                {

                    toDo.StartDate = item.StartDate.ToSafeDateTime2();
                    toDo.EndDate = item.EndDate.ToSafeDateTime2();
                    toDo.CompletedDatetime = item.CompletedDatetime.ToSafeDateTime2();
                    toDo.CreationDatetime = item.CreationDatetime.ToSafeDateTime2();
                }
                else
                {
                    // los datetimes se manejaran en utc
                    SetDatesUtc(item, toDo);
                }

                todos.Add(toDo);
            }

            // Sorting runs after every record is built, and an unlisted sort value keeps the query
            // order. Type sorts by the type code, not by its description.
            switch (sort)
            {
                case ToDoSortEnum.CustomerName:

                    if (!desc)
                    {
                        todos = todos.OrderBy(o => o.CustomerName).ToList();
                    }
                    else
                    {
                        todos = todos.OrderByDescending(o => o.CustomerName).ToList();
                    }
                    break;
                case ToDoSortEnum.StartDate:
                    if (!desc)
                    {
                        todos = todos.OrderBy(o => o.StartDate).ToList();

                    }
                    else
                    {
                        todos = todos.OrderByDescending(o => o.StartDate).ToList();
                    }

                    break;
                case ToDoSortEnum.Task:
                    if (!desc)
                    {
                        todos = todos.OrderBy(o => o.ToDoDescription).ToList();
                    }
                    else
                    {
                        todos = todos.OrderByDescending(o => o.ToDoDescription).ToList();
                    }
                    break;
                case ToDoSortEnum.Type:
                    if (!desc)
                    {
                        todos = todos.OrderBy(o => o.Type).ToList();
                    }
                    else
                    {
                        todos = todos.OrderByDescending(o => o.Type).ToList();
                    }

                    break;

                default:
                    break;
            }

            return todos;

        }

        /// <summary>
        /// The method returns true whenever the transaction block finishes without an exception.
        /// This includes an empty ID or a missing record, where nothing is committed and disposing
        /// the transaction discards it.
        /// </summary>
        public bool SaveToDoAnswer(ToDoModel activity)
        {
            var result = false;
            using (var transaction = _realm.BeginWrite())
            {
                KToDoModule toDo = null;

                if (!string.IsNullOrEmpty(activity.ID))
                {
                    toDo = _realm.All<KToDoModule>().Where(s => s.ToDoModuleId == activity.ID).SingleOrDefault();
                    var now = DateTime.Now;
                    // The completion time is the date part of RegisterDate plus RegisterTime. For
                    // example, any RegisterDate with a RegisterTime of 14:30 gives 14:30 on that
                    // day.
                    var date = activity.RegisterDate.Date.Add(activity.RegisterTime);

                    if (toDo != null)
                    {
                        toDo.Status = activity.Status;
                        toDo.CompletedNoteType = activity.CompletedNoteType;
                        toDo.CompletedNote = activity.CompletedNote;
                        toDo.CompletedDatetime = date.ToTimeOffset();
                        // LastUpdated and ClientLastUpdated share one captured now value. Setting
                        // Uploaded to false marks the record as changed locally.
                        toDo.LastUpdated = now.ToTimeOffset();
                        toDo.ClientLastUpdated = now.ToTimeOffset();
                        toDo.Uploaded = false;

                        if (Global.Default.ForceTimeZone)
                        {
                            // Storing the device's zone hour next to the UTC completion time lets
                            // SetDatesUtc later show the time in the zone where it was recorded.
                            toDo.TimeZoneHour = Global.Default.LocalZoneHour;
                            toDo.UtcCompletedDatetime = date.ToUniversalTime();

                            // al registrar la nota se convierte a utc para ser aplicado como utc a backend
                            // esto permite que el registro de la bitacora al backend muestre la hora de registro original, pero en utc
                            // lo cual nos da flexilidad hacia el futuro
                        }

                        // With update: true, the object with the same primary key is overwritten.
                        _realm.Add(toDo, update: true);

                        var syncLogType = Constants.SYNC_TODO_MODULE_ANSWER;
                        // The log entry records the answer type and the to-do ID. It is added with
                        // update: false, so it is always a new object.
                        var syncLog = CreateEntityLog(syncLogType, string.Empty, activity.ID);

                        _realm.Add(syncLog, update: false); // esta operacion no lleva sync, es local

                        // This is the only commit, so the record update and the log entry are
                        // persisted together or not at all.
                        transaction.Commit();
                    }
                }

                result = true;
            }
            return result;
        }

        void SetDatesUtc(KToDoModule todoInfo, ToDoModel toDo)
        {
            if (todoInfo.TimeZoneHour != null && todoInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                if (todoInfo.UtcCreationDatetime != null)
                {
                    toDo.CreationDatetime = todoInfo.UtcCreationDatetime.ToSafeDateTimeCalculatingByOffset(todoInfo.TimeZoneHour.Value).Value;
                }
                if (todoInfo.UtcCompletedDatetime != null)
                {
                    toDo.CompletedDatetime = todoInfo.UtcCompletedDatetime.ToSafeDateTimeCalculatingByOffset(todoInfo.TimeZoneHour.Value).Value;
                }
                if (todoInfo.UtcStartDate != null)
                {
                    toDo.StartDate = todoInfo.UtcStartDate.ToSafeDateTimeCalculatingByOffset(todoInfo.TimeZoneHour.Value).Value;
                }
                if (todoInfo.UtcEndDate != null)
                {
                    toDo.EndDate = todoInfo.UtcEndDate.ToSafeDateTimeCalculatingByOffset(todoInfo.TimeZoneHour.Value).Value;
                }
            }
            else
            {

                if (todoInfo.UtcCreationDatetime != null)
                {
                    toDo.CreationDatetime = todoInfo.UtcCreationDatetime.ToSafeDateTimeFromUtc();
                }
                if (todoInfo.UtcCompletedDatetime != null)
                {
                    toDo.CompletedDatetime = todoInfo.UtcCompletedDatetime.ToSafeDateTimeFromUtc();
                }
                if (todoInfo.UtcStartDate != null)
                {
                    toDo.StartDate = todoInfo.UtcStartDate.ToSafeDateTimeFromUtc();
                }
                if (todoInfo.UtcEndDate != null)
                {
                    toDo.EndDate = todoInfo.UtcEndDate.ToSafeDateTimeFromUtc();
                }

            }
        }

    }
}
