// Stand-in for Realm .NET's Realm, RealmConfiguration and Transaction: an object store kept in memory
// per database file. Each commit writes the file's objects as plain JSON; the first open of a file
// reads them back, so data survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Realms.Schema;

namespace Realms
{
    public class RealmConfiguration
    {
        public RealmConfiguration(string optionalPath = null)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            DatabasePath = Path.GetFullPath(Path.Combine(folder, optionalPath ?? "default.realm"));
        }

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }
    }

    public class Transaction : IDisposable
    {
        private Realm realm;

        internal Transaction(Realm realm)
        {
            this.realm = realm;
        }

        public void Commit()
        {
            realm?.EndWrite(true);
            realm = null;
        }

        /// <summary>Rolls back when the transaction was not committed.</summary>
        public void Dispose()
        {
            realm?.EndWrite(false);
            realm = null;
        }
    }

    public class RealmDuplicatePrimaryKeyValueException : Exception
    {
        public RealmDuplicatePrimaryKeyValueException(string message) : base(message)
        {
        }
    }

    public class Realm
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            DateParseHandling = DateParseHandling.DateTimeOffset,
            Error = (sender, args) => args.ErrorContext.Handled = true
        };

        private readonly Store store;

        private Realm(Store store, RealmConfiguration config)
        {
            this.store = store;
            Config = config;
        }

        public RealmConfiguration Config { get; }

        public static Realm GetInstance(RealmConfiguration config = null)
        {
            config = config ?? new RealmConfiguration();
            lock (Stores)
            {
                if (!Stores.TryGetValue(config.DatabasePath, out var store))
                {
                    store = new Store(config.DatabasePath);
                    store.Load();
                    Stores[config.DatabasePath] = store;
                }
                return new Realm(store, config);
            }
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (store)
            {
                // Returns a copied snapshot, so later adds and removes don't show in it; in Realm,
                // query results update live.
                return store.List(typeof(T)).Cast<T>().ToList().AsQueryable();
            }
        }

        /// <summary>
        /// No write transaction is needed here, but Realm throws when Add is called outside one.
        /// The added instance stays unmanaged and reaches the file only at the next commit.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            lock (store)
            {
                var list = store.List(obj.GetType());
                if (list.Contains(obj))
                {
                    return obj;
                }
                var key = PrimaryKey(obj.GetType());
                var index = key == null ? -1 : list.FindIndex(o => Equals(key.GetValue(o), key.GetValue(obj)));
                if (index < 0)
                {
                    list.Add(obj);
                }
                else if (update)
                {
                    list[index] = obj;
                }
                else
                {
                    throw new RealmDuplicatePrimaryKeyValueException($"{obj.GetType().Name}: la llave {key.GetValue(obj)} ya existe");
                }
                return obj;
            }
        }

        /// <summary>
        /// This stub removes outside a write transaction too, where Realm throws. An object that is
        /// not the stored instance is removed by matching its primary key.
        /// </summary>
        public void Remove(RealmObject obj)
        {
            lock (store)
            {
                var list = store.List(obj.GetType());
                var key = PrimaryKey(obj.GetType());
                if (!list.Remove(obj) && key != null)
                {
                    list.RemoveAll(o => Equals(key.GetValue(o), key.GetValue(obj)));
                }
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            lock (store)
            {
                store.List(typeof(T)).Clear();
            }
        }

        public void RemoveAll()
        {
            lock (store)
            {
                store.Objects.Clear();
                store.Unread.Clear();
            }
        }

        /// <summary>
        /// This stub allows a second call while a transaction is open, but Realm throws when the
        /// instance is already in a write transaction.
        /// </summary>
        public Transaction BeginWrite()
        {
            return new Transaction(this);
        }

        public void Write(Action action)
        {
            using (var t = BeginWrite())
            {
                action();
                t.Commit();
            }
        }

        internal void EndWrite(bool commit)
        {
            lock (store)
            {
                if (commit)
                {
                    store.Save();
                }
                else
                {
                    store.Load();
                }
            }
        }

        private static PropertyInfo PrimaryKey(Type type)
        {
            return type.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
        }

        private class Store
        {
            private readonly string path;

            public Store(string path)
            {
                this.path = path;
            }

            public Dictionary<Type, List<RealmObject>> Objects { get; } = new Dictionary<Type, List<RealmObject>>();

            /// <summary>Saved objects of classes this program does not know; written back unchanged.</summary>
            public Dictionary<string, JToken> Unread { get; } = new Dictionary<string, JToken>();

            public List<RealmObject> List(Type type)
            {
                if (!Objects.TryGetValue(type, out var list))
                {
                    list = new List<RealmObject>();
                    Objects[type] = list;
                }
                return list;
            }

            public void Load()
            {
                Objects.Clear();
                Unread.Clear();
                if (!File.Exists(path))
                {
                    return;
                }
                var saved = JObject.Parse(File.ReadAllText(path));
                var serializer = JsonSerializer.Create(JsonSettings);
                foreach (var entry in saved.Properties())
                {
                    var type = FindType(entry.Name);
                    if (type == null)
                    {
                        Unread[entry.Name] = entry.Value;
                        continue;
                    }
                    var list = List(type);
                    foreach (var item in entry.Value)
                    {
                        list.Add((RealmObject)item.ToObject(type, serializer));
                    }
                }
            }

            public void Save()
            {
                var saved = new JObject();
                foreach (var entry in Unread)
                {
                    saved[entry.Key] = entry.Value;
                }
                var serializer = JsonSerializer.Create(JsonSettings);
                foreach (var entry in Objects.Where(e => e.Value.Count > 0))
                {
                    saved[entry.Key.FullName + ", " + entry.Key.Assembly.GetName().Name] = JArray.FromObject(entry.Value, serializer);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path + ".tmp", saved.ToString(Formatting.None));
                File.Move(path + ".tmp", path, true);
            }

            private static Type FindType(string name)
            {
                lock (RealmSchema.DefaultTypes)
                {
                    var known = RealmSchema.DefaultTypes.FirstOrDefault(t => t.FullName + ", " + t.Assembly.GetName().Name == name);
                    if (known != null)
                    {
                        return known;
                    }
                }
                return Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(name.Split(',')[0]))
                    .FirstOrDefault(t => t != null);
            }
        }
    }
}
