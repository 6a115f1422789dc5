/*
 * Wraps a Realm database for reading events and module rules, opening the database with schema
 * version 57 unless the caller hands in a Realm to share. Each query reads from the one instance
 * kept in realm and copies matches into a list or returns a single object.
 */
using DrameVik.Models;
using Realms;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        private Realm realm;
        RealmConfiguration config;
        private Realm otherRealm;
        public DBService()
        {
            config = new RealmConfiguration()
            {
                SchemaVersion = 57
            };
            realm = Realm.GetInstance(config);

        }

        public static Realm GetRealmInstance()
        {
            var config = new RealmConfiguration()
            {
                SchemaVersion = 57
            };

            // The version here must match the constructors' version for this instance to open the
            // same schema.
            return Realm.GetInstance(config);
        }

        public DBService(Realm ShareRealm)
        {
            config = new RealmConfiguration()
            {
                SchemaVersion = 57
            };
            otherRealm = ShareRealm;
            // Both fields refer to the caller's instance, so queries run on whatever Realm the
            // caller supplied.
            realm = ShareRealm;
        }

        #region Event

        public List<KEvent> GetAllEvent()
        {
            return realm.All<KEvent>()
                   .ToList();
        }
        #endregion

        public List<KModuleRules> GetAllModules()
        {
            // SingleOrDefault throws if more than one territory is stored.
            var Territory = realm.All<KTerritory>().SingleOrDefault();
            // Only rules whose SalesForceId equals the territory's SalesForceId are returned.
            return realm.All<KModuleRules>().Where(s => s.SalesForceId == Territory.SalesForceId).ToList();
        }

        public KEvent GetEventById(string id)
        {
            // Returns null when no event matches; throws if two events share the id.
            return realm.All<KEvent>()
                    .Where(ev => ev.EventId == id)
                    .SingleOrDefault();
        }
    }
}
