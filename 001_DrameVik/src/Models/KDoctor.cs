/*
 * Defines a Realm-persisted record keyed by a string CustomerId. It holds title, gender, prefix
 * code and social style, a birth date split into nullable year, month and day, three nullable
 * timestamps, a change string and an upload flag. Every property switches on IsManaged: a
 * standalone object reads and writes its private backing field and raises a property-change
 * notice, while a managed object goes through the Realm accessors by column name. The nested
 * helper lets Realm create instances, read the primary key, and move backing-field values into the
 * store through those same setters.
 */
using System;
using System.Reflection;
using Realms;
using Realms.Weaving;

namespace DrameVik.Models
{
    [Realms.Preserve(AllMembers = true)]
    [Realms.Woven(typeof(RealmHelper))]
    public class KDoctor : RealmObject, IReflectableType
    {
        [PrimaryKey]
        [Preserve]
        [WovenProperty]
        public string CustomerId
        {
            get { return IsManaged ? GetStringValue("CustomerId") : jkq; }
            // The key column is written with SetStringValueUnique, while the other string columns
            // use SetStringValue; the unmanaged branch only stores the value in jkq and raises the
            // notice.
            set { if (!IsManaged) { jkq = value; RaisePropertyChanged("CustomerId"); } else SetStringValueUnique("CustomerId", value); }
        }


        [Preserve]
        [WovenProperty]
        public string Title
        {
            get { return IsManaged ? GetStringValue("Title") : jkr; }
            set { if (!IsManaged) { jkr = value; RaisePropertyChanged("Title"); } else SetStringValue("Title", value); }
        }


        [Preserve]
        [WovenProperty]
        public string Gender
        {
            get { return IsManaged ? GetStringValue("Gender") : jks; }
            set { if (!IsManaged) { jks = value; RaisePropertyChanged("Gender"); } else SetStringValue("Gender", value); }
        }


        [Preserve]
        [WovenProperty]
        public string PrefixCode
        {
            get { return IsManaged ? GetStringValue("PrefixCode") : jkt; }
            set { if (!IsManaged) { jkt = value; RaisePropertyChanged("PrefixCode"); } else SetStringValue("PrefixCode", value); }
        }


        [Preserve]
        [WovenProperty]
        public string SocialStyle
        {
            get { return IsManaged ? GetStringValue("SocialStyle") : jku; }
            set { if (!IsManaged) { jku = value; RaisePropertyChanged("SocialStyle"); } else SetStringValue("SocialStyle", value); }
        }


        [Preserve]
        [WovenProperty]
        public int? BirthYear
        {
            get { return IsManaged ? (int?)GetNullableRealmIntegerValue<int>("BirthYear") : jkv; }
            // Null becomes a null RealmInteger<int>?, otherwise the int converts to
            // RealmInteger<int>; the getter casts back to int?. BirthMonth and BirthDay follow the
            // same path, and no range check is made on any of the three parts.
            set { if (!IsManaged) { jkv = value; RaisePropertyChanged("BirthYear"); } else SetNullableRealmIntegerValue<int>("BirthYear", value == null ? (RealmInteger<int>?)null : value); }
        }


        [Preserve]
        [WovenProperty]
        public int? BirthMonth
        {
            get { return IsManaged ? (int?)GetNullableRealmIntegerValue<int>("BirthMonth") : jkw; }
            set { if (!IsManaged) { jkw = value; RaisePropertyChanged("BirthMonth"); } else SetNullableRealmIntegerValue<int>("BirthMonth", value == null ? (RealmInteger<int>?)null : value); }
        }


        [Preserve]
        [WovenProperty]
        public int? BirthDay
        {
            get { return IsManaged ? (int?)GetNullableRealmIntegerValue<int>("BirthDay") : jkx; }
            set { if (!IsManaged) { jkx = value; RaisePropertyChanged("BirthDay"); } else SetNullableRealmIntegerValue<int>("BirthDay", value == null ? (RealmInteger<int>?)null : value); }
        }


        [Preserve]
        [WovenProperty]
        public DateTimeOffset? LastUpdated
        {
            get { return IsManaged ? GetNullableDateTimeOffsetValue("LastUpdated") : jky; }
            set { if (!IsManaged) { jky = value; RaisePropertyChanged("LastUpdated"); } else SetNullableDateTimeOffsetValue("LastUpdated", value); }
        }


        [Preserve]
        [WovenProperty]
        public DateTimeOffset? ClientLastUpdated
        {
            get { return IsManaged ? GetNullableDateTimeOffsetValue("ClientLastUpdated") : jkz; }
            set { if (!IsManaged) { jkz = value; RaisePropertyChanged("ClientLastUpdated"); } else SetNullableDateTimeOffsetValue("ClientLastUpdated", value); }
        }


        [Preserve]
        [WovenProperty]
        public DateTimeOffset? Deleted
        {
            get { return IsManaged ? GetNullableDateTimeOffsetValue("Deleted") : jla; }
            set { if (!IsManaged) { jla = value; RaisePropertyChanged("Deleted"); } else SetNullableDateTimeOffsetValue("Deleted", value); }
        }


        [Preserve]
        [WovenProperty]
        public string RowChanges
        {
            get { return IsManaged ? GetStringValue("RowChanges") : jlb; }
            set { if (!IsManaged) { jlb = value; RaisePropertyChanged("RowChanges"); } else SetStringValue("RowChanges", value); }
        }


        [Preserve]
        [WovenProperty]
        public bool? Uploaded
        {
            get { return IsManaged ? GetNullableBooleanValue("Uploaded") : jlc; }
            set { if (!IsManaged) { jlc = value; RaisePropertyChanged("Uploaded"); } else SetNullableBooleanValue("Uploaded", value); }
        }

        /// <summary>
        /// Realm calls this helper to make empty instances, read the key and copy standalone values
        /// into the store.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // CustomerId is not among the assignments below; only the twelve other properties
                // are copied.
                var target = (KDoctor) instance;

                // With skipDefaults set, a null string backing field is left unassigned: jkr null
                // skips Title, but an empty string is still written. Without skipDefaults every
                // listed column is assigned, nulls included. Each assignment goes through the
                // public setter, so once IsManaged is true it writes to the store instead of the
                // field.
                if (!skipDefaults || target.jkr != null)
                {
                    target.Title = target.jkr;
                }
                if (!skipDefaults || target.jks != null)
                {
                    target.Gender = target.jks;
                }
                if (!skipDefaults || target.jkt != null)
                {
                    target.PrefixCode = target.jkt;
                }
                if (!skipDefaults || target.jku != null)
                {
                    target.SocialStyle = target.jku;
                }
                // Nullable numeric, date and boolean values are assigned whatever skipDefaults
                // says, so a null jkv still sets BirthYear to null.
                target.BirthYear = target.jkv;
                target.BirthMonth = target.jkw;
                target.BirthDay = target.jkx;
                target.LastUpdated = target.jky;
                target.ClientLastUpdated = target.jkz;
                target.Deleted = target.jla;
                if (!skipDefaults || target.jlb != null)
                {
                    target.RowChanges = target.jlb;
                }
                target.Uploaded = target.jlc;
            }
            public RealmObject CreateInstance()
            {
            
                return new KDoctor();
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var target = (KDoctor) instance;

                // The result is unconditionally true, so a key is reported even when CustomerId is
                // null.
                value = target.CustomerId;
                return true;
            }

            [Preserve]
            public RealmHelper()
            {
            }
        }

        [Preserve]
        public KDoctor() : base() 
        {
        }

        /// <summary>
        /// The new modifier hides any inherited GetTypeInfo.
        /// </summary>
        public new TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<KDoctor>();

        /// <summary>
        /// The backing fields hold values only while the object is unmanaged; jkq serves CustomerId
        /// and the rest follow the property order, ending with jlc for Uploaded. CopyToRealm reads
        /// all of them except jkq.
        /// </summary>
        string jkq;
        string jkr;
        string jks;
        string jkt;
        string jku;
        int? jkv;
        int? jkw;
        int? jkx;
        DateTimeOffset? jky;
        DateTimeOffset? jkz;
        DateTimeOffset? jla;
        string jlb;
        bool? jlc;
    }
}
