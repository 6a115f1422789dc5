/*
 * A Realm-stored message record keyed by an integer SystemMessageId. It holds code, description,
 * customer type and section texts, an optional integer reference and two optional timestamps. Each
 * property reads its private field while the object is unmanaged and the base Realm accessor once
 * it is managed. Integer values are converted between int and RealmInteger<int> on the way in and
 * out. The nested RealmHelper creates empty instances, copies field values into storage after the
 * object is added, and reports the integer key.
 */
using Realms;
using Realms.Weaving;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    /// <summary>
    /// The Woven attribute names the nested RealmHelper that the library uses for creation, copying
    /// and key lookup.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    [Realms.Woven(typeof(KSystemMessageDescription.RealmHelper))]
    public class KSystemMessageDescription : Realms.RealmObject, IReflectableType
    {
        /// <summary>
        /// The integer key field defaults to 0, so an unmanaged object whose key was never set
        /// reports 0.
        /// </summary>
        private int systemMessageId;
        private string code;
        private string description;
        private string customerType;
        /// <summary>
        /// A null here means no reference is held, which is distinct from 0.
        /// </summary>
        private System.Nullable<int> salesForceId;
        private System.Nullable<System.DateTimeOffset> lastUpdated;
        private System.Nullable<System.DateTimeOffset> deleted;
        private string viewModel;
        private string seccionDescription;
        private string subseccionDescription;

        /// <summary>
        /// The integer key is what TryGetPrimaryKeyValue returns.
        /// </summary>
        [Realms.PrimaryKey]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public int SystemMessageId
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.systemMessageId;
                }
                // The accessor yields a RealmInteger<int>, which is cast back to int. For example,
                // a stored 12 is read as 12.
                return ((int)(base.GetRealmIntegerValue<int>("SystemMessageId")));
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.systemMessageId = value;
                    // Only the unmanaged branch raises the change notification.
                    RaisePropertyChanged("SystemMessageId");
                }
                else
                {
                    // The key uses the unique setter rather than a plain integer setter, so writes
                    // to a managed key follow the library's primary-key rules.
                    base.SetRealmIntegerValueUnique<int>("SystemMessageId", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Code
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.code;
                }
                // The literal must equal the stored property name, or reads and writes for this
                // property break.
                return base.GetStringValue("Code");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.code = value;
                    RaisePropertyChanged("Code");
                }
                else
                {
                    base.SetStringValue("Code", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Description
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.description;
                }
                return base.GetStringValue("Description");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.description = value;
                    RaisePropertyChanged("Description");
                }
                else
                {
                    base.SetStringValue("Description", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string CustomerType
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.customerType;
                }
                return base.GetStringValue("CustomerType");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.customerType = value;
                    RaisePropertyChanged("CustomerType");
                }
                else
                {
                    base.SetStringValue("CustomerType", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<int> SalesForceId
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.salesForceId;
                }
                // The nullable accessor returns RealmInteger<int>? so that a missing value can be
                // told apart from 0.
                Realms.RealmInteger<int>? backingValue = base.GetNullableRealmIntegerValue<int>("SalesForceId");
                // A stored null comes back as null rather than 0.
                if ((backingValue.HasValue == false))
                {
                    return null;
                }
                // A present value is unwrapped and cast to int. For example, a stored 42 gives 42.
                return ((int)(backingValue.GetValueOrDefault()));
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.salesForceId = value;
                    RaisePropertyChanged("SalesForceId");
                }
                else
                {
                    // A null int? casts to a null RealmInteger<int>?, which stores no value. For
                    // example, 7 becomes RealmInteger 7.
                    base.SetNullableRealmIntegerValue<int>("SalesForceId", ((Realms.RealmInteger<int>?)(value)));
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

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ViewModel
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.viewModel;
                }
                return base.GetStringValue("ViewModel");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.viewModel = value;
                    RaisePropertyChanged("ViewModel");
                }
                else
                {
                    base.SetStringValue("ViewModel", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string SeccionDescription
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.seccionDescription;
                }
                return base.GetStringValue("SeccionDescription");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.seccionDescription = value;
                    RaisePropertyChanged("SeccionDescription");
                }
                else
                {
                    // The literal must match the stored name exactly, spelling included.
                    base.SetStringValue("SeccionDescription", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string SubseccionDescription
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.subseccionDescription;
                }
                return base.GetStringValue("SubseccionDescription");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.subseccionDescription = value;
                    RaisePropertyChanged("SubseccionDescription");
                }
                else
                {
                    base.SetStringValue("SubseccionDescription", value);
                }
            }
        }

        public System.Reflection.TypeInfo GetTypeInfo()
        {
            // Reflection-based callers receive the TypeInfo the Realm helper builds for this type,
            // not the plain runtime type.
            return Realms.TypeInfoHelper.GetInfo<KSystemMessageDescription>();
        }

        /// <summary>
        /// CreateInstance uses this parameterless constructor, and Preserve keeps it.
        /// </summary>
        [Realms.Preserve]
        public KSystemMessageDescription()
        {
        }

        /// <summary>
        /// This helper performs the per-type work the library asks for, without reflection.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public Realms.RealmObject CreateInstance()
            {
                return new KSystemMessageDescription();
            }

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                // An object of another type makes the cast throw InvalidCastException.
                KSystemMessageDescription typedInstance = ((KSystemMessageDescription)(instance));
                // When skipDefaults is true, a null string is left out and the stored value stays.
                // For example, a null code is skipped while "E1" is written. When skipDefaults is
                // false, every string is written. SystemMessageId is not copied here.
                if ((skipDefaults == false)
                            || (typedInstance.code != null))
                {
                    // Assigning through the property reaches storage only when the instance is
                    // managed. On an unmanaged one, the setter writes the field back onto itself.
                    typedInstance.Code = typedInstance.code;
                }
                if ((skipDefaults == false)
                            || (typedInstance.description != null))
                {
                    typedInstance.Description = typedInstance.description;
                }
                if ((skipDefaults == false)
                            || (typedInstance.customerType != null))
                {
                    typedInstance.CustomerType = typedInstance.customerType;
                }
                // The nullable integer and both timestamps are copied with no skipDefaults check,
                // so a null overwrites the stored value.
                typedInstance.SalesForceId = typedInstance.salesForceId;
                typedInstance.LastUpdated = typedInstance.lastUpdated;
                typedInstance.Deleted = typedInstance.deleted;
                if ((skipDefaults == false)
                            || (typedInstance.viewModel != null))
                {
                    typedInstance.ViewModel = typedInstance.viewModel;
                }
                if ((skipDefaults == false)
                            || (typedInstance.seccionDescription != null))
                {
                    typedInstance.SeccionDescription = typedInstance.seccionDescription;
                }
                if ((skipDefaults == false)
                            || (typedInstance.subseccionDescription != null))
                {
                    typedInstance.SubseccionDescription = typedInstance.subseccionDescription;
                }
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                KSystemMessageDescription typedInstance = ((KSystemMessageDescription)(instance));
                // The int key is boxed into the out parameter and is never null. The method always
                // returns true.
                value = typedInstance.SystemMessageId;
                return true;
            }

            [Realms.Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
