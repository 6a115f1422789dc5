/*
 * A Realm-stored record with a string key, four text fields, optional start and end dates and a
 * promotional census reference. Each property reads and writes its private field while the object
 * is unmanaged, and goes through the base Realm accessors once the object is managed. The nested
 * RealmHelper builds empty instances, copies the field values into storage when the object is
 * added, and reports ID as the primary key. Values assigned before the object is added therefore
 * sit in the fields until CopyToRealm moves them across.
 */
using Realms.Weaving;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    /// <summary>
    /// The Woven attribute ties this class to the nested RealmHelper, which the library calls to
    /// create instances, copy values in and read the key.
    /// </summary>
    [Realms.Woven(typeof(KCensusEntry.RealmHelper))]
    [Realms.Preserve(AllMembers = true)]
    public class KCensusEntry : Realms.RealmObject, IReflectableType
    {
        /// <summary>
        /// These fields hold values only while the object is unmanaged. Once it is managed, every
        /// property getter and setter bypasses them, so they can go stale.
        /// </summary>
        private string id;
        private string contractText;
        private string contactType;
        private string contactTypeDescription;
        /// <summary>
        /// Null means no date. Both the field and the stored value accept null.
        /// </summary>
        private System.Nullable<System.DateTimeOffset> startDate;
        private System.Nullable<System.DateTimeOffset> endDate;
        private string instructionText;
        private string promotionalCensusId;

        /// <summary>
        /// ID is the primary key that TryGetPrimaryKeyValue reports. An unmanaged object whose ID
        /// was never set has null here.
        /// </summary>
        [Realms.PrimaryKey]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ID
        {
            get
            {
                // A new object starts unmanaged, so reads return the field, which is null until
                // assigned.
                if ((base.IsManaged == false))
                {
                    return this.id;
                }
                return base.GetStringValue("ID");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.id = value;
                    // Change notification is raised in the unmanaged branch only. The managed
                    // branch of this setter raises nothing itself.
                    RaisePropertyChanged("ID");
                }
                else
                {
                    // The key goes through the unique variant rather than SetStringValue, so
                    // writes to a managed key follow the library's primary-key rules.
                    base.SetStringValueUnique("ID", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ContractText
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.contractText;
                }
                // The string must match the name this property is stored under. Renaming the
                // property without changing the literal breaks the lookup.
                return base.GetStringValue("ContractText");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.contractText = value;
                    RaisePropertyChanged("ContractText");
                }
                else
                {
                    base.SetStringValue("ContractText", value);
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
        public string ContactTypeDescription
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.contactTypeDescription;
                }
                return base.GetStringValue("ContactTypeDescription");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.contactTypeDescription = value;
                    RaisePropertyChanged("ContactTypeDescription");
                }
                else
                {
                    base.SetStringValue("ContactTypeDescription", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> StartDate
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.startDate;
                }
                // The nullable accessor returns null when the stored date is unset, matching the
                // unmanaged default.
                return base.GetNullableDateTimeOffsetValue("StartDate");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.startDate = value;
                    RaisePropertyChanged("StartDate");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("StartDate", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public System.Nullable<System.DateTimeOffset> EndDate
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.endDate;
                }
                return base.GetNullableDateTimeOffsetValue("EndDate");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.endDate = value;
                    RaisePropertyChanged("EndDate");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("EndDate", value);
                }
            }
        }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public string InstructionText
        {
            get
            {
                if ((base.IsManaged == false))
                {
                    return this.instructionText;
                }
                return base.GetStringValue("InstructionText");
            }
            set
            {
                if ((base.IsManaged == false))
                {
                    this.instructionText = value;
                    RaisePropertyChanged("InstructionText");
                }
                else
                {
                    base.SetStringValue("InstructionText", value);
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

        public System.Reflection.TypeInfo GetTypeInfo()
        {
            // IReflectableType lets reflection-based callers ask the object for its TypeInfo. The
            // answer comes from the Realm helper for this type, not from the plain runtime type.
            return Realms.TypeInfoHelper.GetInfo<KCensusEntry>();
        }

        /// <summary>
        /// CreateInstance uses this parameterless constructor. Preserve keeps it from being
        /// stripped, since the library calls it indirectly.
        /// </summary>
        [Realms.Preserve]
        public KCensusEntry()
        {
        }

        /// <summary>
        /// The library uses this helper in place of reflection for the three per-type operations:
        /// creating an instance, copying fields into storage and reading the key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public Realms.RealmObject CreateInstance()
            {
                return new KCensusEntry();
            }

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast throws InvalidCastException if the library passes an object of another
                // type.
                KCensusEntry typedInstance = ((KCensusEntry)(instance));
                // With skipDefaults true, a null string is skipped and the stored default stays.
                // For example, contractText null leaves ContractText as stored, while "x" is
                // written. With skipDefaults false, every string is written, nulls included. ID is
                // not copied here.
                if ((skipDefaults == false)
                            || (typedInstance.contractText != null))
                {
                    // The setter reads the field and writes it through the property. On a managed
                    // instance this reaches storage. On an unmanaged one it only writes the field
                    // back onto itself.
                    typedInstance.ContractText = typedInstance.contractText;
                }
                if ((skipDefaults == false)
                            || (typedInstance.contactType != null))
                {
                    typedInstance.ContactType = typedInstance.contactType;
                }
                if ((skipDefaults == false)
                            || (typedInstance.contactTypeDescription != null))
                {
                    typedInstance.ContactTypeDescription = typedInstance.contactTypeDescription;
                }
                // The dates are copied with no skipDefaults check, so a null date is always
                // written as null.
                typedInstance.StartDate = typedInstance.startDate;
                typedInstance.EndDate = typedInstance.endDate;
                if ((skipDefaults == false)
                            || (typedInstance.instructionText != null))
                {
                    typedInstance.InstructionText = typedInstance.instructionText;
                }
                if ((skipDefaults == false)
                            || (typedInstance.promotionalCensusId != null))
                {
                    typedInstance.PromotionalCensusId = typedInstance.promotionalCensusId;
                }
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                KCensusEntry typedInstance = ((KCensusEntry)(instance));
                // The key is returned even when it is null. The method never reports failure.
                value = typedInstance.ID;
                return true;
            }

            [Realms.Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
