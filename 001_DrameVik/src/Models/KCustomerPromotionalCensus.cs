/*
 * A Realm-stored record that links a customer to a promotional census and detail and records a
 * permission answer. Alongside the answer it stores latitude, longitude, date, IP and MAC text,
 * plus three timestamps. While the object is unmanaged, every property uses its private field and
 * raises a change notification. Once it is managed, the property reads and writes storage by name
 * through the base accessors. The nested RealmHelper moves the field values into storage after the
 * object is added and reports CustomerPromotionalCensusId as the key. Values set before adding are
 * carried across in that copy step.
 */
using Realms.Weaving;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    /// <summary>
    /// The Woven attribute binds the class to its nested RealmHelper, which the library calls
    /// instead of reflecting over the properties.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    [Realms.Woven(typeof(KCustomerPromotionalCensus.RealmHelper))]
    public class KCustomerPromotionalCensus : Realms.RealmObject, IReflectableType
    {
        /// <summary>
        /// These backing fields are authoritative only before the object is managed. Afterwards the
        /// properties never read or write them.
        /// </summary>
        private string customerPromotionalCensusId;
        private string customerId;
        private string promotionalCensusDetailId;
        private string promotionalCensusId;
        private string contactType;
        /// <summary>
        /// A null Permission means no answer is recorded, which is distinct from false. Both the
        /// field and the stored value keep that third state.
        /// </summary>
        private System.Nullable<bool> permission;
        /// <summary>
        /// Latitude and longitude are independent nullable doubles. Either can be null without the
        /// other, and no range is checked here.
        /// </summary>
        private System.Nullable<double> permissionLatitude;
        private System.Nullable<double> permissionLongitude;
        private System.Nullable<System.DateTimeOffset> permissionDate;
        private string permissionIP;
        private string permissionMAC;
        /// <summary>
        /// All three timestamps are nullable DateTimeOffset values. Null stays null in both the
        /// unmanaged and managed paths.
        /// </summary>
        private System.Nullable<System.DateTimeOffset> lastUpdated;
        private System.Nullable<System.DateTimeOffset> clientLastUpdated;
        private System.Nullable<System.DateTimeOffset> deleted;

        /// <summary>
        /// This string key is what TryGetPrimaryKeyValue returns. An unmanaged object that never
        /// had it set reports null.
        /// </summary>
        [Realms.PrimaryKey]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string CustomerPromotionalCensusId
        {
            get
            {
                // While unmanaged, the getter returns the field, whose default is null.
                if ((base.IsManaged == false))
                {
                    return this.customerPromotionalCensusId;
                }
                return base.GetStringValue("CustomerPromotionalCensusId");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.customerPromotionalCensusId = value;
                    // Only the unmanaged branch raises a notification. The managed branch just
                    // writes through SetStringValueUnique.
                    RaisePropertyChanged("CustomerPromotionalCensusId");
                }
                else
                {
                    // Key writes use the unique setter instead of SetStringValue, so they follow
                    // the library's primary-key rules on a managed object.
                    base.SetStringValueUnique("CustomerPromotionalCensusId", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string CustomerId
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.customerId;
                }
                // The literal is the stored property name and must match it exactly. A misspelt or
                // stale name breaks reads and writes for this property.
                return base.GetStringValue("CustomerId");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.customerId = value;
                    RaisePropertyChanged("CustomerId");
                }
                else
                {
                    base.SetStringValue("CustomerId", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string PromotionalCensusDetailId
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.promotionalCensusDetailId;
                }
                return base.GetStringValue("PromotionalCensusDetailId");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.promotionalCensusDetailId = value;
                    RaisePropertyChanged("PromotionalCensusDetailId");
                }
                else
                {
                    base.SetStringValue("PromotionalCensusDetailId", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string PromotionalCensusId
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.promotionalCensusId;
                }
                return base.GetStringValue("PromotionalCensusId");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.promotionalCensusId = value;
                    RaisePropertyChanged("PromotionalCensusId");
                }
                else
                {
                    base.SetStringValue("PromotionalCensusId", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ContactType
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.contactType;
                }
                return base.GetStringValue("ContactType");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.contactType = value;
                    RaisePropertyChanged("ContactType");
                }
                else
                {
                    base.SetStringValue("ContactType", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<bool> Permission
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permission;
                }
                // The nullable boolean accessor gives back null, true or false as stored, with no
                // mapping of null to false.
                return base.GetNullableBooleanValue("Permission");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permission = value;
                    RaisePropertyChanged("Permission");
                }
                else
                {
                    base.SetNullableBooleanValue("Permission", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<double> PermissionLatitude
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permissionLatitude;
                }
                // The stored double comes back unchanged, or null when none was stored.
                return base.GetNullableDoubleValue("PermissionLatitude");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permissionLatitude = value;
                    RaisePropertyChanged("PermissionLatitude");
                }
                else
                {
                    // Passing null stores the absence of a value rather than zero.
                    base.SetNullableDoubleValue("PermissionLatitude", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<double> PermissionLongitude
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permissionLongitude;
                }
                return base.GetNullableDoubleValue("PermissionLongitude");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permissionLongitude = value;
                    RaisePropertyChanged("PermissionLongitude");
                }
                else
                {
                    base.SetNullableDoubleValue("PermissionLongitude", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> PermissionDate
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permissionDate;
                }
                // The permission date is read back as a nullable DateTimeOffset. Null means it is
                // unset.
                return base.GetNullableDateTimeOffsetValue("PermissionDate");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permissionDate = value;
                    RaisePropertyChanged("PermissionDate");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("PermissionDate", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string PermissionIP
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permissionIP;
                }
                // IP and MAC are held as plain strings. The code does not parse or validate their
                // format.
                return base.GetStringValue("PermissionIP");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permissionIP = value;
                    RaisePropertyChanged("PermissionIP");
                }
                else
                {
                    base.SetStringValue("PermissionIP", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string PermissionMAC
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.permissionMAC;
                }
                return base.GetStringValue("PermissionMAC");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.permissionMAC = value;
                    RaisePropertyChanged("PermissionMAC");
                }
                else
                {
                    base.SetStringValue("PermissionMAC", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> LastUpdated
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.lastUpdated;
                }
                return base.GetNullableDateTimeOffsetValue("LastUpdated");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.lastUpdated = value;
                    RaisePropertyChanged("LastUpdated");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("LastUpdated", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> ClientLastUpdated
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.clientLastUpdated;
                }
                return base.GetNullableDateTimeOffsetValue("ClientLastUpdated");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.clientLastUpdated = value;
                    RaisePropertyChanged("ClientLastUpdated");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("ClientLastUpdated", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> Deleted
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.deleted;
                }
                return base.GetNullableDateTimeOffsetValue("Deleted");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.deleted = value;
                    RaisePropertyChanged("Deleted");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("Deleted", value);
                }
            }
        }

        /// <summary>
        /// Reflection-based callers get the TypeInfo built by the Realm helper for this type, not
        /// the ordinary runtime type.
        /// </summary>
        public System.Reflection.TypeInfo GetTypeInfo()
        {
            return Realms.TypeInfoHelper.GetInfo<KCustomerPromotionalCensus>();
        }

        /// <summary>
        /// CreateInstance uses this constructor, and Preserve keeps it available.
        /// </summary>
        [Realms.Preserve]
        public KCustomerPromotionalCensus()
        {
        }

        /// <summary>
        /// The library drives per-type creation, copying and key lookup through this helper.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public Realms.RealmObject CreateInstance()
            {
                return new KCustomerPromotionalCensus();
            }

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                // A wrong object type makes the cast throw InvalidCastException before anything is
                // copied.
                KCustomerPromotionalCensus typedInstance = ((KCustomerPromotionalCensus)(instance));
                // When skipDefaults is true, each string field is written only if it is not null.
                // For example, a null customerId leaves the stored CustomerId alone, while "c1"
                // overwrites it. When skipDefaults is false, all strings are written, nulls
                // included. The key is not among the copied fields.
                if ((skipDefaults == false)
                            || (typedInstance.customerId != null))
                {
                    // The assignment reads the field and writes it through the property setter.
                    // Only a managed instance sends it to storage; an unmanaged one just writes
                    // the field back onto itself.
                    typedInstance.CustomerId = typedInstance.customerId;
                }
                if ((skipDefaults == false)
                            || (typedInstance.promotionalCensusDetailId != null))
                {
                    typedInstance.PromotionalCensusDetailId = typedInstance.promotionalCensusDetailId;
                }
                if ((skipDefaults == false)
                            || (typedInstance.promotionalCensusId != null))
                {
                    typedInstance.PromotionalCensusId = typedInstance.promotionalCensusId;
                }
                if ((skipDefaults == false)
                            || (typedInstance.contactType != null))
                {
                    typedInstance.ContactType = typedInstance.contactType;
                }
                // The nullable permission values are copied unconditionally, so a null field
                // overwrites the stored value with null whatever skipDefaults is.
                typedInstance.Permission = typedInstance.permission;
                typedInstance.PermissionLatitude = typedInstance.permissionLatitude;
                typedInstance.PermissionLongitude = typedInstance.permissionLongitude;
                typedInstance.PermissionDate = typedInstance.permissionDate;
                if ((skipDefaults == false)
                            || (typedInstance.permissionIP != null))
                {
                    typedInstance.PermissionIP = typedInstance.permissionIP;
                }
                if ((skipDefaults == false)
                            || (typedInstance.permissionMAC != null))
                {
                    typedInstance.PermissionMAC = typedInstance.permissionMAC;
                }
                // The timestamps are likewise always copied, null or not, after the string and
                // permission fields.
                typedInstance.LastUpdated = typedInstance.lastUpdated;
                typedInstance.ClientLastUpdated = typedInstance.clientLastUpdated;
                typedInstance.Deleted = typedInstance.deleted;
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                KCustomerPromotionalCensus typedInstance = ((KCustomerPromotionalCensus)(instance));
                // The key is returned as-is, even when null. The method never returns false.
                value = typedInstance.CustomerPromotionalCensusId;
                return true;
            }

            [Realms.Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
