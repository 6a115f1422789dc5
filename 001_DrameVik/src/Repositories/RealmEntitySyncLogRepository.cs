/*
 * Reads and maintains the sync log entries kept in the local Realm store, for display and upload
 * tracking. GetEntitySyncList turns stored log records into display models, taking each entry's
 * type description from the sync log type catalog and building a text line from the related
 * customer, event or extra activity. ValidateCatalog rebuilds that catalog, so descriptions
 * resolve only after it has run; until then each entry shows "---". SaveEntitySync sets an entry's
 * upload flag. All three share the inherited _realm, and changes happen inside Write transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public class RealmEntitySyncLogRepository : RealmBaseRepository, IEntitySyncLogRepository
    {
        /// <summary>
        /// With dt, returns entries saved on or after dt; without it, returns entries whose
        /// CrmEntityId is not the empty string. Either way the result is sorted newest SavedDate
        /// first.
        /// </summary>
        public List<EntitySyncLog> GetEntitySyncList(DateTime? dt = null)
        {
            var lst = new List<EntitySyncLog>();

            // Built as an expression tree so Where runs against the queryable Realm collection
            // instead of over loaded objects.
            System.Linq.Expressions.Expression<Func<KEntitySyncLog, bool>> filter;
            if (dt != null)
                filter = q => q.SavedDate >= dt.Value;
            else
                filter = q => q.CrmEntityId != "";

            // Customers and catalog types are loaded once into lists, so each loop pass searches
            // memory. Events and extra activities are instead queried once per matching entry.
            var customers = _realm.All<KCustomer>().ToList();
            var entitySyncLogTypes = _realm.All<KEntitySyncLogType>().ToList();

            var list = _realm.All<KEntitySyncLog>().Where(filter).ToList();

            // text is reset at the top of every pass so a name from the previous entry never
            // carries over when a lookup fails. description is reassigned on every pass.
            string description = "";
            string text = "";

            foreach (var e in list)
            {
                var tmp = new EntitySyncLog();
                text = "";
                tmp.ID = e.EntityLogId;
                tmp.CrmID = e.CrmEntityId;
                tmp.IsUpload = e.IsUploaded;
                tmp.SavedDate = e.SavedDate.ToSafeDateTime2();
                tmp.UploadDate = e.UploadedDate.ToSafeDateTime2();
                tmp.Type = e.Type;
                tmp.Subtype = e.SubType;
                // Subtype descriptions are never filled here and always stay empty.
                tmp.SubtypeDescription = "";

                // A type missing from the catalog yields "---". If two catalog rows share a type,
                // SingleOrDefault throws InvalidOperationException and the whole listing fails.
                var ss = entitySyncLogTypes.Where(s => s.Type == tmp.Type).SingleOrDefault();
                description = ss != null ? ss.Description : "---";
                tmp.TypeDescription = description;

                // Customer-related types produce "Nombre : " followed by the four name parts
                // joined by spaces. If no customer matches CrmID, this gives just "Nombre : ".
                if (tmp.Type == Constants.SYNC_ALTA_CLIENTE
                    || tmp.Type == Constants.SYNC_EDICION_CLIENTE
                    || tmp.Type == Constants.SYNC_REACTIVAR_CLIENTE
                    || tmp.Type == Constants.SYNC_INACTIVAR_CLIENTE
                    || tmp.Type == Constants.SYNC_PLAN_REAGENDADO
                    || tmp.Type == Constants.SYNC_NOTA_CLIENTE
                    || tmp.Type == Constants.SYNC_LOG_CONTACTO_CLIENTE
                    || tmp.Type == Constants.SYNC_CUSTOMER_MAP)

                {
                    // CrmID is matched against CustomerId. A duplicate customer id makes
                    // SingleOrDefault throw.
                    var cus = customers.Where(s => s.CustomerId == tmp.CrmID).SingleOrDefault();

                    if (cus != null)
                    {
                        text = cus.Name1.ToSafeString() + " " + cus.Name2.ToSafeString() + " " + cus.Name3.ToSafeString() + " " + cus.Name4.ToSafeString();
                    }

                    tmp.Text = string.Format("{0} : {1}", "Nombre", text);
                }
                else if (tmp.Type == Constants.SYNC_REGISTRO_VISITA
                    || tmp.Type == Constants.SYNC_REGISTRO_NO_VISITADO
                    || tmp.Type == Constants.SYNC_VISITA_EN_PROGRESO
                    || tmp.Type == Constants.SYNC_VISITA_CHECK_IN
                    || tmp.Type == Constants.SYNC_VISITA_REAGENDADA
                    || tmp.Type == Constants.SYNC_VISITA_CAMBIO_VP_VC
                    || tmp.Type == Constants.SYNC_REGISTRO_VISITA_VIRTUAL)
                {
                    // For visit types, CrmID is an event id, and the customer is then found
                    // through the event's CustomerId. If no event matches, Text is left unset.
                    var ev = _realm.All<KEvent>().Where(s => s.EventId == tmp.CrmID).SingleOrDefault();

                    if (ev != null)
                    {
                        DateTime plan = ev.PlannedDate.ToSafeDateTime2();
                        DateTime reprog = ev.ReprogramDate.ToSafeDateTime2();
                        DateTime regis = ev.RegisterDatetime.ToSafeDateTime2();

                        var cus = customers.Where(s => s.CustomerId == ev.CustomerId).SingleOrDefault();

                        if (cus != null)
                        {
                            text = cus.Name1.ToSafeString() + " " + cus.Name2.ToSafeString() + " " + cus.Name3.ToSafeString() + " " + cus.Name4.ToSafeString();
                        }

                        // Plan is always printed. Reprog and Registrada print "-" when their year
                        // is 1900 or earlier, so a default DateTime (year 1) is treated as unset,
                        // for example "Registro de Visita para Ana,Plan:…,Reprog:-,Registrada:-".
                        tmp.Text = $"{description} para {text},Plan:{plan.ToString(Global.Default.DateFormat + " " + "HH:mm")},Reprog:{(reprog.Year > 1900 ? reprog.ToString(Global.Default.DateFormat + " " + "HH:mm") : "-")},Registrada:{(regis.Year > 1900 ? regis.ToString(Global.Default.DateFormat + " " + "HH:mm") : "-")}";
                    }
                }
                else if (tmp.Type == Constants.SYNC_ACEPTAR_MUESTRAS)
                {
                    // Sample acceptance has no linked record, so the type description alone is
                    // shown.
                    tmp.Text = description;
                }
                else if (tmp.Type == Constants.SYNC_NUEVA_ACTVIDAD)
                {
                    // Yields "<description> <title>". If no activity matches, the result is the
                    // description followed by a trailing space.
                    var ac = _realm.All<KExtraActivity>().Where(s => s.ExtraActivityId == tmp.CrmID).SingleOrDefault();

                    if (ac != null)
                    {
                        text = ac.Title.ToSafeString();
                    }

                    tmp.Text = $"{description} {text}";
                }

                // Types with no branch above, such as GPS or message-read entries, are still
                // listed, with Text left unset.
                lst.Add(tmp);
            }

            return lst.OrderByDescending(O => O.SavedDate).ToList();
        }

        /// <summary>
        /// Sets IsUploaded to the given value. Returns true even when no entry has that id.
        /// </summary>
        public bool SaveEntitySync(string id, bool uploaded)
        {

            // The lookup and the update run in the same transaction. An unknown id leaves the
            // store unchanged.
            _realm.Write(() => {
                var Log = _realm.All<KEntitySyncLog>().Where(s => s.EntityLogId == id).SingleOrDefault();
                if (Log != null)
                {
                    Log.IsUploaded = uploaded;
                }
            });
            return true;
        }

        /// <summary>
        /// Replaces the whole type catalog with 25 fixed rows in a single write transaction.
        /// Readers therefore see either the old catalog or the complete new one.
        /// </summary>
        public void ValidateCatalog()
        {
            // Taken once, so every catalog row gets the same LastUpdated value.
            DateTimeOffset dt = DateTime.Now.ToTimeOffset();

            _realm.Write(() => {
                // Clearing first keeps repeated calls from stacking duplicate rows for a type,
                // which would make the SingleOrDefault lookup in GetEntitySyncList throw.
                _realm.RemoveAll<KEntitySyncLogType>();

                // Each Type value here is what GetEntitySyncList matches when it looks up a
                // description. A type left out of this list shows "---" there.
                var Log = new KEntitySyncLogType { Type = Constants.SYNC_ALTA_CLIENTE, Description="Alta de Cliente", LastUpdated=dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_EDICION_CLIENTE, Description = "Edición de Cliente", LastUpdated = dt };
                _realm.Add(Log);

                // GPS, material, message, user data, visit note, relationship, survey and task
                // types have descriptions here but no text branch in GetEntitySyncList.
                Log = new KEntitySyncLogType { Type = Constants.SYNC_GPS_CLIENTE, Description = "Cambiar ubicación de cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_INACTIVAR_CLIENTE, Description = "Inactivar Cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_REACTIVAR_CLIENTE, Description = "Reactivar Cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_PLAN_REAGENDADO, Description = "Calendario, cabiar plan", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_REGISTRO_VISITA, Description = "Registro de Visita", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_REGISTRO_NO_VISITADO, Description = "No Visitado", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_VISITA_EN_PROGRESO, Description = "Visita en Progreso", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_VISITA_CHECK_IN, Description = "Check in", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_VISITA_REAGENDADA, Description = "Visita reagendada", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_ACEPTAR_MUESTRAS, Description = "Aceptar muestras", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_ACEPTAR_MATERIAL, Description = "Aceptar material", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_LEER_MENSAJE, Description = "Mensaje leído", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_GUARDAR_VALORES_USUARIO, Description = "Edición datos de usuario", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_NUEVA_ACTVIDAD, Description = "Nueva actividad", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_NOTA_CLIENTE, Description = "Nota para el cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_NOTA_VISITA_ADICIONAL, Description = "Nota adicional visita", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_LOG_CONTACTO_CLIENTE, Description = "Contacto con el cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_CUSTOMER_RELATIONSHIP, Description = "Alta/edición de relaciones de cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_CUSTOMER_MAP, Description = "Alta/edición de red y vínculos", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_CUSTOMER_SURVEY, Description = "Encuesta cliente", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_TODO_MODULE_ANSWER, Description = "Tarea respondida", LastUpdated = dt };
                _realm.Add(Log);

                // This type and the virtual visit type below are also handled by the event branch
                // in GetEntitySyncList, which reads their CrmID as an event id.
                Log = new KEntitySyncLogType { Type = Constants.SYNC_VISITA_CAMBIO_VP_VC, Description = "De Vp a Vc", LastUpdated = dt };
                _realm.Add(Log);

                Log = new KEntitySyncLogType { Type = Constants.SYNC_REGISTRO_VISITA_VIRTUAL, Description = "Visita Virtual", LastUpdated = dt };
                _realm.Add(Log);
            });
        }
    }
}
