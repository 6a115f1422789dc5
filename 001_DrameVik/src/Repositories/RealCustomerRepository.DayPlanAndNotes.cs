/*
 * Part of the customer repository that writes and reads call plans, customer notes and contact
 * logs in the local Realm. SaveCustomerPlanbyDay changes an existing call plan or creates a new
 * one inside a single write transaction. Each plan change also stores a validation event holding
 * SQL to apply and to undo it, plus a sync log entry pointing at that validation. The note getters
 * filter user catalogs by the session sales force and customer type, then turn stored notes into
 * models with descriptions and converted dates. SaveCustomerContactLog stores one contact entry
 * and its sync log together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;
using Xamarin.Forms;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        /// <summary>
        /// Returns true only once the commit has run. Any exception escapes instead, and the
        /// undisposed write is rolled back. Both the plan branch and the log at the end need the
        /// customer to exist, because cust is dereferenced without a null check.
        /// </summary>
        public bool SaveCustomerPlanbyDay(CustomerPlanModel info, DateTime dt)
        {
            bool result = false;
            DateTime now = DateTime.Now;
            var validacionId = "";
            using (var transaction = _realm.BeginWrite())
            {
                // The rows are materialised first so ToSafeDateTime2 runs in memory, and only the
                // calendar date is compared. For example, dt at 15:30 on a given day matches that
                // day's planning row. If no row matches, the null result's .s throws. Two matching
                // rows make SingleOrDefault throw.
                var dayno = _realm.All<KCycleDayPlanning>().Where(s => s.CycleId == Global.Default.Sesion.CycleID).ToList().Select(s => new { s, Date = s.Date.ToSafeDateTime2() }).ToList().Where(s => s.Date.Date == dt.Date).SingleOrDefault().s.DayNo;

                // A plan found by info.ID takes the update branch, and a missing one takes the
                // create branch below.
                var custPlan = _realm.All<KCustomerCallPlan>().Where(w => w.CustomerCallPlanId == info.ID).SingleOrDefault();
                var cust = _realm.All<KCustomer>().Where(s => s.CustomerId == info.CustomerId).SingleOrDefault();
                if (custPlan != null)
                {
                    // Read before the stored plan is changed, among the customer's ACTV plans. Its
                    // fields supply the prior values for the comparison and the restore statement.
                    // If no active plan has this id, ics is null and the later reads throw.
                    var customerPlans = GetCustomerPlan(custPlan.CustomerId, "", "ACTV", null);
                    var ics = customerPlans.Where(s => s.ID == custPlan.CustomerCallPlanId).SingleOrDefault();
                    custPlan.PlanDay = dayno;
                    custPlan.CallHour = info.call_hour;
                    custPlan.ClientLastUpdated = now.ToTimeOffset();
                    custPlan.LastUpdated = now.ToTimeOffset();
                    custPlan.Uploaded = false;
                    _realm.Add(custPlan, update: true);
                    // Old and new values are each rendered into the same text, and a validation is
                    // recorded only when the texts differ. For example, "Día:3,Hora:10:00,X"
                    // against "Día:4,Hora:10:00,X" differs, so one is created. Identical text
                    // leaves validacionId empty.
                    var templateValues = "Día:{0},Hora:{1},{2}";
                    var valuesTemp = "Día:{0},Hora:{1},{2}";


                    valuesTemp = String.Format(valuesTemp, info.Dia, info.call_hour, info.EventContactDescription2);
                    templateValues = String.Format(templateValues, ics.Dia, ics.call_hour, ics.EventContactDescription2);
                    if (templateValues != valuesTemp)
                    {
                        // Single quotes are doubled before they are embedded. An empty
                        // EventContact is written as SQL NULL rather than an empty string.
                        string queryString = String.Format("UPDATE customer_call_plan SET plan_day={0},call_hour='{1}',event_contact={2} , last_updated= getdate() where customer_call_plan_id ='{3}'"
                                               , custPlan.PlanDay, custPlan.CallHour?.Replace("'", "''"), string.IsNullOrEmpty(custPlan.EventContact) ? "NULL" : "'" + custPlan.EventContact.Replace("'", "''") + "'", custPlan.CustomerCallPlanId);

                        // Built from the earlier values in ics, so the server can revert the
                        // change.
                        string restoreString = String.Format("UPDATE customer_call_plan SET plan_day={0},call_hour='{1}',event_contact={2} , last_updated= getdate() where customer_call_plan_id ='{3}'"
                                               , ics.PlanDay, ics.call_hour?.Replace("'", "''"), string.IsNullOrEmpty(ics.event_contact) ? "NULL" : "'" + ics.event_contact.Replace("'", "''") + "'", custPlan.CustomerCallPlanId);

                        var templateDesc1 = "";
                        // The customer type picks the description template. Unknown types get an
                        // empty one.
                        switch (cust.CustomerType)
                        {
                            case "DCTR":
                                templateDesc1 = Constants.VAL_CAMBIOPLANLLAMADA_DCTR;
                                break;
                            case "PHAR":
                                templateDesc1 = Constants.VAL_CAMBIOPLANLLAMADA_PHAR;
                                break;
                            case "INST":
                                templateDesc1 = Constants.VAL_CAMBIOPLANLLAMADA_INST;
                                break;
                            case "DIST":
                                templateDesc1 = Constants.VAL_CAMBIOPLANLLAMADA_DIST;
                                break;
                            case "NPRE":
                                templateDesc1 = Constants.VAL_CAMBIOPLANLLAMADA_NPRE;
                                break;
                            default:
                                templateDesc1 = "";
                                break;
                        }

                        var valResult = CreateValidation(queryString, restoreString, templateValues, valuesTemp, false, cust.CustomerId, templateDesc1, "", "customer_call_plan");
                        _realm.Add<KValidationEvent>(valResult);
                        validacionId = valResult.ValidationEventId;
                    }

                }
                else
                {
                    // The new plan gets a fresh GUID, ACTV status and the session territory, with
                    // the day number found above.
                    var custCallPlan = new KCustomerCallPlan
                    {
                        CustomerCallPlanId = Guid.NewGuid().ToString(),
                        TerritoryId = Global.Default.Sesion.TerritoryID,
                        CustomerId = cust.CustomerId,
                        PlanDay = dayno,
                        CallHour = info.call_hour,
                        Status = "ACTV",
                        ClientLastUpdated = now.ToTimeOffset(),
                        LastUpdated = now.ToTimeOffset(),
                        Uploaded = false
                    };

                    _realm.Add(custCallPlan);


                    // Applying activates the new plan and restoring marks it INAC. The old value
                    // passed below is empty because nothing existed before.
                    var queryString = "update customer_call_plan set status = 'ACTV'"
                        + ", last_updated= getdate() where customer_call_plan_id = '" + custCallPlan.CustomerCallPlanId + "'";

                    var restoreString = "update customer_call_plan set status = 'INAC'"
                        + ", last_updated= getdate() where customer_call_plan_id = '" + custCallPlan.CustomerCallPlanId + "'";

                    var templateDesc = "";
                    switch (cust.CustomerType)
                    {
                        case "DCTR":
                            templateDesc = Constants.VAL_CAMBIOPLANLLAMADA_DCTR;
                            break;
                        case "PHAR":
                            templateDesc = Constants.VAL_CAMBIOPLANLLAMADA_PHAR;
                            break;
                        case "INST":
                            templateDesc = Constants.VAL_CAMBIOPLANLLAMADA_INST;
                            break;
                        case "DIST":
                            templateDesc = Constants.VAL_CAMBIOPLANLLAMADA_DIST;
                            break;
                        case "NPRE":
                            templateDesc = Constants.VAL_CAMBIOPLANLLAMADA_NPRE;
                            break;
                        default:
                            templateDesc = "";
                            break;
                    }

                    var attr2 = "";
                    // With day 5 and hour 09:00 this reads "Agregar   Día 5, Hora 09:00". attr2 is
                    // empty, so nothing is appended.
                    var ots = "Agregar   Día " + custCallPlan.PlanDay.ToString() + ", Hora " + custCallPlan.CallHour + attr2;
                    var valResult = CreateValidation(queryString, restoreString, "", ots, false, cust.CustomerId, templateDesc, "", "customer_call_plan");
                    validacionId = valResult.ValidationEventId;
                    _realm.Add<KValidationEvent>(valResult);


                }

                // Written in both branches. When no validation was created, the list holds a
                // single empty id.
                var evType = Constants.SYNC_PLAN_REAGENDADO;
                var evLog = CreateEntityLog(evType, "", info.CustomerId, new List<string> { validacionId });
                _realm.Add(evLog);


                // Everything added above becomes visible together here. An exception before this
                // point discards all of it.
                transaction.Commit();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Keeps note-type catalog rows for the session sales force whose customer type matches or
        /// is ALL, ordered by SortOrder.
        /// </summary>
        public  List<UserCatalogInfo> GetNoteTypeColletion(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_note_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Returns subtype rows under the same sales-force and customer-type filter, ordered by
        /// SortOrder.
        /// </summary>
        public  List<UserCatalogInfo> GetNoteSubTypeColletion(string type, string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_note_subtype" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Builds models only for notes whose status is not INAC. A customer with no notes gets an
        /// empty list.
        /// </summary>
        public List<CustomerNoteModel> GetCustomerNotes(string CustomerId, string CustomerType)
        {
            List<CustomerNoteModel> notes = new List<CustomerNoteModel>();
            var custNotes = _realm.All<KCustomerNote>().Where(s => s.CustomerId == CustomerId).ToList();
            if (custNotes != null)
            {
                // Both catalogs are loaded once per call and reused for every note.
                var typeColletion = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_note_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();
                var subTypeColletion = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_note_subtype" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();
                foreach (var item in custNotes.ToList())
                {
                    if (item.Status != "INAC")
                    {
                        // A type code shared by two catalog rows makes SingleOrDefault throw. No
                        // match gives an empty description.
                        var t = typeColletion != null ? typeColletion.Where(s => item.NoteType == s.Code).SingleOrDefault() : new UserCatalogInfo();
                        // A subtype matches only when its Extra equals the matched type's code, so
                        // a subtype filed under another type is not shown.
                        var st = subTypeColletion != null ? subTypeColletion.Where(s => item.NoteSubtype == s.Code && t != null && s.Extra == t.Code).SingleOrDefault() : new UserCatalogInfo();
                        var note = new CustomerNoteModel
                        {
                            ID = item.CustomerNoteId,
                            CustomerId = item.CustomerId,
                            Note = item.Note,
                            Status = item.Status,
                            TypeDescription = t != null ? t.Description : string.Empty,
                            SubTypeDescription = st != null ? st.Description : string.Empty,
                            Type = item.NoteType,
                            SubType = item.NoteSubtype
                        };
                        // Must follow the initializer because TypeSubTypeDescription is read from
                        // the descriptions just assigned.
                        note.TDescription = note.TypeSubTypeDescription;

                        // Without forced time zones the stored local DateNote is used, and
                        // otherwise the UTC value is converted.
                        if (!Global.Default.ForceTimeZone)
                            note.EventDate = item.DateNote.ToSafeDateTime2();
                        else
                            SetCustomerNoteDatesUtc(item, note);
                        notes.Add(note);
                    }
                    
                }
            }
            return notes;
        }

        /// <summary>
        /// When the note records a zone different from the device's, its UTC date is converted
        /// using that zone's offset. Otherwise it is converted from UTC to local time. A null
        /// UtcDateNote leaves EventDate unset.
        /// </summary>
        private void SetCustomerNoteDatesUtc(KCustomerNote customerInOutInfo, CustomerNoteModel customerInOut)
        {
            if (customerInOutInfo.TimeZoneHour != null && customerInOutInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                if (customerInOutInfo.UtcDateNote != null)
                    customerInOut.EventDate = customerInOutInfo.UtcDateNote.ToSafeDateTimeCalculatingByOffset(customerInOutInfo.TimeZoneHour.Value).Value;

            }
            else
            {
                //Desde este punto si la zona horaria de la creacion del pdv es igual a la zona horaria del movil el servidor siempre me devolverá el datetimeoffset con la zona 
                //horaria en Gm0, lo me permitirá en este momento hacer la conversion respecto a mi timezone horario actual 
                if (customerInOutInfo.UtcDateNote != null)
                    customerInOut.EventDate = customerInOutInfo.UtcDateNote.ToSafeDateTimeFromUtc().Value;


            }
        }

        /// <summary>
        /// One timestamp serves as contact date and both update stamps. The returned entry holds
        /// the stored contact log and its sync log, so callers get both objects.
        /// </summary>
        public  CustomerContactLogEntry SaveCustomerContactLog(CustomerContactLogModel info)
        {

            var now = DateTime.Now;
            var dateo = now.ToTimeOffset();
            var result = new CustomerContactLogEntry();
            using (var transaction = _realm.BeginWrite())
            {
                var cust = new KCustomerContactLog
                {
                    CustomerContactsLogId = Guid.NewGuid().ToString(),
                    ContactDate = dateo,
                    ClientLastUpdated = dateo,
                    LastUpdated = dateo,
                    ContactType = info.ContactType,
                    CustomerId = info.CustomerId,
                    TerritoryId = Global.Default.Sesion.TerritoryID,
                    Uploaded = false
                };

                _realm.Add(cust);
                result.CustomerContactLog = cust;
                var evType = Constants.SYNC_LOG_CONTACTO_CLIENTE;
                // The sync log is keyed by the new contact log's id, which is generated in the
                // initializer above.
                var evLog = CreateEntityLog(evType, "", cust.CustomerContactsLogId);
                _realm.Add(evLog);
                result.SyncLogEntry = evLog;
                transaction.Commit();
            }

            return result;
        }
    }
}
