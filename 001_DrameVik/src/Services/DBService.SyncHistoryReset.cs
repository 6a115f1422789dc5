/*
 * Records sync history and resets or edits the local Realm database. SaveSyncHistory opens its own
 * Realm instance from config and writes one KSynchronizationHistory in a transaction. CleanBD and
 * UpateExample work on the shared realm field instead. CleanBD calls GetAllEvent before wiping
 * every object in a single committed write.
 */
using DrameVik.Models;
using Ninject;
using Realms;
using System;
using System.Linq;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Registra una sincronización del usuario hacia el servidor
        /// </summary>
        public void SaveSyncHistory(int TerritoryID, double? lat = null, double? longi = null, string type = null, string device = null, string so = null, int? elapsed = null,string deviceId="")
        {
            // Gets a Realm instance for config on the calling thread; the write below goes through
            // this instance, not the realm field.
            var realm = Realm.GetInstance(config);

            using (var transaction = realm.BeginWrite())
            {
                // Every call adds a new row keyed by a fresh GUID, so repeated calls never
                // overwrite an earlier record. EmployeeId falls back to 0 when there is no
                // session.
                var sync = new KSynchronizationHistory
                {
                    SynchronizationHistoryId = Guid.NewGuid().ToString(),
                    SynchronizationDatetime = System.DateTime.Now.ToTimeOffset(),
                    EmployeeId = Global.Default.Sesion != null ? Global.Default.Sesion.EmployeeID : 0,
                    TerritoryId = TerritoryID,
                    ApplicationVersion = App.Version,
                    SynchronizationDevice = device,
                    SynchronizationSo = so,
                    SynchronizationType = type,
                    GeoLatitude = lat,
                    GeoLongitud = longi,
                    DurationSeconds = elapsed,
                    DeviceId = deviceId,
                };

                // The zone hour and UTC time are stored only when ForceTimeZone is set; otherwise
                // those fields keep their defaults.
                if (Global.Default.ForceTimeZone)
                {
                    sync.TimeZoneHour = Global.Default.LocalZoneHour;
                    sync.UtcSynchronizationDatetime = System.DateTime.Now.ToUniversalTime();
                }

                realm.Add(sync);

                // Nothing is persisted until Commit; leaving the using block without it discards
                // the added record.
                transaction.Commit();
            }
        }


        /// <summary>
        /// Limpiar base de datos realm integrada
        /// </summary>
        public void CleanBD()
        {
            GetAllEvent();

            using (var transaction = realm.BeginWrite())
            {
                // RemoveAll with no type argument deletes objects of every type in this realm,
                // sync history included.
                realm.RemoveAll();
                transaction.Commit();
            }
        }





        public void UpateExample()
        {
            System.DateTime dat = System.DateTime.Now;
            // First throws if no event has the id, and it runs before the write starts, so nothing
            // is changed in that case.
            KEvent ev = realm.All<KEvent>().Where(d => d.EventId == "6fb7fd4f-dd46-4696-8e5f-00222af35baf").First();
            KEvent ev2 = realm.All<KEvent>().Where(d => d.EventId == "6412b044-bfcd-414e-b5cf-02127c0325e4").First();
            KEvent ev3 = realm.All<KEvent>().Where(d => d.EventId == "9c2e4901-2088-4594-8ef4-064e4027097a").First();
            KEvent ev4 = realm.All<KEvent>().Where(d => d.EventId == "9c2e4901-2088-4594-8ef4-064e4027097a").First();
            KEvent ev5 = realm.All<KEvent>().Where(d => d.EventId == "9c2e4901-2088-4594-8ef4-064e4027097a").First();

            // Write runs the block as one transaction, so the fetched events are saved together or
            // not at all.
            realm.Write(() =>
            {
                // RegisterDatetime is set one day back, so a run at 10:00 stores 10:00 of the
                // previous day, while the host and last-updated times get the current moment.
                ev.RegisterDatetime = dat.AddDays(-1);
                ev.HostRegisterDatetime = dat;
                ev.LastUpdated = dat;
                ev.Status = "DONE";

                ev2.RegisterDatetime = dat.AddDays(-1);
                ev2.HostRegisterDatetime = dat;
                ev2.LastUpdated = dat;
                ev2.Status = "DONE";

                ev3.RegisterDatetime = dat.AddDays(-1);
                ev3.HostRegisterDatetime = dat;
                ev3.LastUpdated = dat;
                ev3.Status = "DONE";

                ev4.RegisterDatetime = dat.AddDays(-1);
                ev4.HostRegisterDatetime = dat;
                ev4.LastUpdated = dat;
                ev4.Status = "DONE";

                ev5.RegisterDatetime = dat.AddDays(-1);
                ev5.HostRegisterDatetime = dat;
                ev5.LastUpdated = dat;
                ev5.Status = "DONE";
            });
        }

    }
}
