// Stand-in for Realm .NET's object model: RealmObject, the attributes the models carry, RealmInteger,
// TypeInfoHelper, IRealmObjectHelper and RealmSchema. Objects are never "managed" here: a stored
// object is the very instance that was added, so woven properties keep using their own fields.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Realms
{
    public abstract class RealmObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is false even after Realm.Add, but in Realm an added object reports true and its
        /// properties then read from the database.
        /// </summary>
        [JsonIgnore]
        public bool IsManaged => false;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private T Get<T>(string name) => values.TryGetValue(name, out var v) ? (T)v : default(T);

        private void Set<T>(string name, T value)
        {
            values[name] = value;
            RaisePropertyChanged(name);
        }

        protected string GetStringValue(string name) => Get<string>(name);
        protected void SetStringValue(string name, string value) => Set(name, value);
        protected void SetStringValueUnique(string name, string value) => Set(name, value);
        protected bool GetBooleanValue(string name) => Get<bool>(name);
        protected void SetBooleanValue(string name, bool value) => Set(name, value);
        protected bool? GetNullableBooleanValue(string name) => Get<bool?>(name);
        protected void SetNullableBooleanValue(string name, bool? value) => Set(name, value);
        protected double? GetNullableDoubleValue(string name) => Get<double?>(name);
        protected void SetNullableDoubleValue(string name, double? value) => Set(name, value);
        protected DateTimeOffset GetDateTimeOffsetValue(string name) => Get<DateTimeOffset>(name);
        protected void SetDateTimeOffsetValue(string name, DateTimeOffset value) => Set(name, value);
        protected DateTimeOffset? GetNullableDateTimeOffsetValue(string name) => Get<DateTimeOffset?>(name);
        protected void SetNullableDateTimeOffsetValue(string name, DateTimeOffset? value) => Set(name, value);
        protected RealmInteger<T> GetRealmIntegerValue<T>(string name) where T : struct => Get<RealmInteger<T>>(name);
        protected void SetRealmIntegerValue<T>(string name, RealmInteger<T> value) where T : struct => Set(name, value);
        protected void SetRealmIntegerValueUnique<T>(string name, RealmInteger<T> value) where T : struct => Set(name, value);
        protected RealmInteger<T>? GetNullableRealmIntegerValue<T>(string name) where T : struct => Get<RealmInteger<T>?>(name);
        protected void SetNullableRealmIntegerValue<T>(string name, RealmInteger<T>? value) where T : struct => Set(name, value);
    }

    public struct RealmInteger<T> where T : struct
    {
        private readonly T value;

        public RealmInteger(T value)
        {
            this.value = value;
        }

        public static implicit operator RealmInteger<T>(T value) => new RealmInteger<T>(value);
        public static implicit operator T(RealmInteger<T> integer) => integer.value;
        public override string ToString() => value.ToString();
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType)
        {
            HelperType = helperType;
        }

        public Type HelperType { get; }
    }

    public static class TypeInfoHelper
    {
        public static TypeInfo GetInfo<T>() => typeof(T).GetTypeInfo();
    }
}

namespace Realms.Weaving
{
    public interface IRealmObjectHelper
    {
        RealmObject CreateInstance();
        void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);
        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
    }
}

namespace Realms.Schema
{
    public static class RealmSchema
    {
        internal static readonly List<Type> DefaultTypes = new List<Type>();

        /// <summary>The model classes a database file holds; used to read the saved file back.</summary>
        public static void AddDefaultTypes(IEnumerable<Type> types)
        {
            lock (DefaultTypes)
            {
                DefaultTypes.AddRange(types);
            }
        }
    }
}
