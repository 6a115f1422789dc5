/*
 * Defines a stored record whose properties all switch on IsManaged. Once the object belongs to a
 * realm, reads and writes go to the stored column named by the string argument. Before that, they
 * use a private backing field and raise PropertyChanged. The nested helper, tied to the class by
 * the Woven attribute, creates blank instances and moves backing-field values into the stored
 * columns once the object is managed. It also reports EventPlanId as the primary key. Values set
 * on an unmanaged instance reach storage only through that copy step, while later edits on a
 * managed instance go straight to the columns.
 */
using System;
using System.ComponentModel;

namespace DrameVik.Models
{
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using Realms;
	using Realms.Weaving;
	
	/// <summary>
	/// The Woven attribute names the helper type that the realm uses to create instances of this
	/// class and to copy their values in. Preserve with AllMembers marks every member to be kept
	/// when a linker trims unused code.
	/// </summary>
	[Realms.WovenAttribute(typeof(KEventPlan.RealmHelper))]
	[Realms.PreserveAttribute(AllMembers=true)]
	public class KEventPlan : Realms.RealmObject, System.Reflection.IReflectableType
	{
		/// <summary>
		/// Backing field read and written only while the object is unmanaged; once managed, the
		/// getter reads the column instead and this field keeps whatever it last held.
		/// </summary>
		private string _EventPlanId;
		
		/// <summary>
		/// Primary key: TryGetPrimaryKeyValue returns this value. It is the one property that
		/// CopyToRealm does not copy from its backing field.
		/// </summary>
		[Realms.WovenPropertyAttribute()]
		[Realms.PrimaryKeyAttribute()]
		[Realms.PreserveAttribute()]
		public string EventPlanId
		{
			get
			{
				// The string argument selects the stored column by name, so it must stay in step
				// with the column name in the schema or the accessor reaches the wrong column.
				if (this.IsManaged)
				{
					return this.GetStringValue("EventPlanId");
				}
				else
				{
					return this._EventPlanId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					// The key column is written through its own unique-value setter, unlike the
					// other string columns, which use SetStringValue.
					this.SetStringValueUnique("EventPlanId", value);
				}
				else
				{
					this._EventPlanId = value;
					// Change notification is raised only in the unmanaged branch; the managed
					// branch raises nothing in this class.
					this.RaisePropertyChanged("EventPlanId");
				}
			}
		}
		
		private string _EventId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string EventId
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("EventId");
				}
				else
				{
					return this._EventId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("EventId", value);
				}
				else
				{
					this._EventId = value;
					this.RaisePropertyChanged("EventId");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable, so an unset value is 0; when skipDefaults is set, CopyToRealm leaves the
		/// column untouched for a 0.
		/// </summary>
		private int _TerritoryId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public int TerritoryId
		{
			get
			{
				if (this.IsManaged)
				{
					// The integer accessor is generic over int, and its result is cast back to int
					// before returning.
					return (int)this.GetRealmIntegerValue<int>("TerritoryId");
				}
				else
				{
					return this._TerritoryId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					// Writes go through the generic integer setter with the same column name as
					// the getter, so the two must change together.
					this.SetRealmIntegerValue<int>("TerritoryId", value);
				}
				else
				{
					this._TerritoryId = value;
					this.RaisePropertyChanged("TerritoryId");
				}
			}
		}
		
		private string _CustomerId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string CustomerId
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("CustomerId");
				}
				else
				{
					return this._CustomerId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("CustomerId", value);
				}
				else
				{
					this._CustomerId = value;
					this.RaisePropertyChanged("CustomerId");
				}
			}
		}
		
		private string _AddressId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string AddressId
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("AddressId");
				}
				else
				{
					return this._AddressId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("AddressId", value);
				}
				else
				{
					this._AddressId = value;
					this.RaisePropertyChanged("AddressId");
				}
			}
		}
		
		/// <summary>
		/// Nullable integer column: null is a stored value of its own, distinct from 0, and
		/// survives the copy into the realm as null.
		/// </summary>
		private Nullable<int> _EmployeeId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> EmployeeId
		{
			get
			{
				if (this.IsManaged)
				{
					// Both branches below return the value as read, so a null column yields null
					// and a stored 7 yields 7.
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("EmployeeId");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._EmployeeId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("EmployeeId", value);
				}
				else
				{
					this._EmployeeId = value;
					this.RaisePropertyChanged("EmployeeId");
				}
			}
		}
		
		private Nullable<int> _CycleId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> CycleId
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("CycleId");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._CycleId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("CycleId", value);
				}
				else
				{
					this._CycleId = value;
					this.RaisePropertyChanged("CycleId");
				}
			}
		}
		
		private Nullable<int> _PromotionalPlanDefinitionId;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> PromotionalPlanDefinitionId
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("PromotionalPlanDefinitionId");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._PromotionalPlanDefinitionId;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("PromotionalPlanDefinitionId", value);
				}
				else
				{
					this._PromotionalPlanDefinitionId = value;
					this.RaisePropertyChanged("PromotionalPlanDefinitionId");
				}
			}
		}
		
		private Nullable<int> _CallValue;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> CallValue
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("CallValue");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._CallValue;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("CallValue", value);
				}
				else
				{
					this._CallValue = value;
					this.RaisePropertyChanged("CallValue");
				}
			}
		}
		
		private Nullable<int> _NumVisit;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> NumVisit
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("NumVisit");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._NumVisit;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("NumVisit", value);
				}
				else
				{
					this._NumVisit = value;
					this.RaisePropertyChanged("NumVisit");
				}
			}
		}
		
		private string _PromotionSpecialty;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string PromotionSpecialty
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("PromotionSpecialty");
				}
				else
				{
					return this._PromotionSpecialty;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("PromotionSpecialty", value);
				}
				else
				{
					this._PromotionSpecialty = value;
					this.RaisePropertyChanged("PromotionSpecialty");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable date; an unmanaged instance that never sets it holds
		/// default(DateTimeOffset), and CopyToRealm writes that value even when skipDefaults is
		/// set.
		/// </summary>
		private DateTimeOffset _PlannedDate;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public DateTimeOffset PlannedDate
		{
			get
			{
				if (this.IsManaged)
				{
					// Read from the column as a DateTimeOffset with no null case, unlike the
					// nullable timestamps further down.
					return this.GetDateTimeOffsetValue("PlannedDate");
				}
				else
				{
					return this._PlannedDate;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetDateTimeOffsetValue("PlannedDate", value);
				}
				else
				{
					this._PlannedDate = value;
					this.RaisePropertyChanged("PlannedDate");
				}
			}
		}
		
		private DateTimeOffset _CreateDate;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public DateTimeOffset CreateDate
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetDateTimeOffsetValue("CreateDate");
				}
				else
				{
					return this._CreateDate;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetDateTimeOffsetValue("CreateDate", value);
				}
				else
				{
					this._CreateDate = value;
					this.RaisePropertyChanged("CreateDate");
				}
			}
		}
		
		private Nullable<int> _CallWeek;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> CallWeek
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("CallWeek");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._CallWeek;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("CallWeek", value);
				}
				else
				{
					this._CallWeek = value;
					this.RaisePropertyChanged("CallWeek");
				}
			}
		}
		
		private Nullable<int> _CallDay;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public Nullable<int> CallDay
		{
			get
			{
				if (this.IsManaged)
				{
					Nullable<int> value = this.GetNullableRealmIntegerValue<int>("CallDay");
					if ((value != null))
					{
						return value;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return this._CallDay;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>("CallDay", value);
				}
				else
				{
					this._CallDay = value;
					this.RaisePropertyChanged("CallDay");
				}
			}
		}
		
		private string _EventContact;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string EventContact
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("EventContact");
				}
				else
				{
					return this._EventContact;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("EventContact", value);
				}
				else
				{
					this._EventContact = value;
					this.RaisePropertyChanged("EventContact");
				}
			}
		}
		
		/// <summary>
		/// Bool column; when skipDefaults is set, CopyToRealm does not copy false, so only a true
		/// value is written in that case.
		/// </summary>
		private bool _ShouldSync;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public bool ShouldSync
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetBooleanValue("ShouldSync");
				}
				else
				{
					return this._ShouldSync;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetBooleanValue("ShouldSync", value);
				}
				else
				{
					this._ShouldSync = value;
					this.RaisePropertyChanged("ShouldSync");
				}
			}
		}
		
		/// <summary>
		/// Nullable timestamp; CopyToRealm copies it without any skipDefaults check, so a null
		/// field is written as null.
		/// </summary>
		private DateTimeOffset? _LastUpdated;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public DateTimeOffset? LastUpdated
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetNullableDateTimeOffsetValue("LastUpdated");
				}
				else
				{
					return this._LastUpdated;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableDateTimeOffsetValue("LastUpdated", value);
				}
				else
				{
					this._LastUpdated = value;
					this.RaisePropertyChanged("LastUpdated");
				}
			}
		}
		
		private DateTimeOffset? _ClientLastUpdated;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public DateTimeOffset? ClientLastUpdated
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetNullableDateTimeOffsetValue("ClientLastUpdated");
				}
				else
				{
					return this._ClientLastUpdated;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableDateTimeOffsetValue("ClientLastUpdated", value);
				}
				else
				{
					this._ClientLastUpdated = value;
					this.RaisePropertyChanged("ClientLastUpdated");
				}
			}
		}
		
		private DateTimeOffset? _Deleted;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public DateTimeOffset? Deleted
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetNullableDateTimeOffsetValue("Deleted");
				}
				else
				{
					return this._Deleted;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableDateTimeOffsetValue("Deleted", value);
				}
				else
				{
					this._Deleted = value;
					this.RaisePropertyChanged("Deleted");
				}
			}
		}
		
		/// <summary>
		/// Plain string column; CopyToRealm treats it like the other strings, skipping a null value
		/// when skipDefaults is set.
		/// </summary>
		private string _RowChanges;
		
		[Realms.PreserveAttribute()]
		[Realms.WovenPropertyAttribute()]
		public string RowChanges
		{
			get
			{
				if (this.IsManaged)
				{
					return this.GetStringValue("RowChanges");
				}
				else
				{
					return this._RowChanges;
				}
			}
			set
			{
				if (this.IsManaged)
				{
					this.SetStringValue("RowChanges", value);
				}
				else
				{
					this._RowChanges = value;
					this.RaisePropertyChanged("RowChanges");
				}
			}
		}
		
		/// <summary>
		/// Parameterless constructor used by the helper's CreateInstance; it sets nothing, leaving
		/// every backing field at its default.
		/// </summary>
		[Realms.PreserveAttribute()]
		public KEventPlan()
		{
		}
		
		/// <summary>
		/// Implements IReflectableType. The type information comes from TypeInfoHelper for
		/// KEventPlan, so consumers that honour IReflectableType see what that helper returns.
		/// </summary>
		[Realms.PreserveAttribute()]
		public System.Reflection.TypeInfo GetTypeInfo()
		{
			return TypeInfoHelper.GetInfo<KEventPlan>();
		}
		
		/// <summary>
		/// Private helper reached through the Woven attribute on the class. It is hidden from
		/// editor listings, and all its members are kept when code is trimmed.
		/// </summary>
		[Realms.PreserveAttribute(AllMembers=true)]
		[System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private class RealmHelper : IRealmObjectHelper
		{
			[Realms.PreserveAttribute()]
			public RealmHelper()
			{
			}
			
			/// <summary>
			/// Returns a fresh unmanaged instance with all backing fields at their defaults.
			/// </summary>
			public RealmObject CreateInstance()
			{
				return new KEventPlan();
			}
			
			/// <summary>
			/// Runs on an instance that is already managed. Each assignment goes through the
			/// property setter's IsManaged branch and moves a value from the backing field into the
			/// stored column. The update flag is not read in this method.
			/// </summary>
			[Realms.PreserveAttribute()]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var typedInstance = ((KEventPlan)(instance));
				// With skipDefaults false, every guarded property is copied. With it true, a
				// string is copied only when non-null: a null _EventId leaves the column as it is,
				// while "E1" is written.
				if ((!skipDefaults || typedInstance._EventId != default(string)))
				{
					typedInstance.EventId = typedInstance._EventId;
				}
				// For the int, skipDefaults skips 0: a TerritoryId of 0 is not written, while 12
				// is.
				if ((!skipDefaults || typedInstance._TerritoryId != default(int)))
				{
					typedInstance.TerritoryId = typedInstance._TerritoryId;
				}
				if ((!skipDefaults || typedInstance._CustomerId != default(string)))
				{
					typedInstance.CustomerId = typedInstance._CustomerId;
				}
				if ((!skipDefaults || typedInstance._AddressId != default(string)))
				{
					typedInstance.AddressId = typedInstance._AddressId;
				}
				// The five nullable ints here are copied without a skipDefaults check, so a null
				// field is written as null regardless of the flag.
				typedInstance.EmployeeId = typedInstance._EmployeeId;
				typedInstance.CycleId = typedInstance._CycleId;
				typedInstance.PromotionalPlanDefinitionId = typedInstance._PromotionalPlanDefinitionId;
				typedInstance.CallValue = typedInstance._CallValue;
				typedInstance.NumVisit = typedInstance._NumVisit;
				if ((!skipDefaults || typedInstance._PromotionSpecialty != default(string)))
				{
					typedInstance.PromotionSpecialty = typedInstance._PromotionSpecialty;
				}
				// Both DateTimeOffset values are copied unconditionally, including
				// default(DateTimeOffset) when the field was never set.
				typedInstance.PlannedDate = typedInstance._PlannedDate;
				typedInstance.CreateDate = typedInstance._CreateDate;
				// CallWeek and CallDay are nullable ints copied unconditionally, like the group
				// above.
				typedInstance.CallWeek = typedInstance._CallWeek;
				typedInstance.CallDay = typedInstance._CallDay;
				if ((!skipDefaults || typedInstance._EventContact != default(string)))
				{
					typedInstance.EventContact = typedInstance._EventContact;
				}
				// When skipDefaults is set, only a true ShouldSync is written; false leaves the
				// column unchanged.
				if ((!skipDefaults || typedInstance._ShouldSync != default(bool)))
				{
					typedInstance.ShouldSync = typedInstance._ShouldSync;
				}
				// All three nullable timestamps are copied unconditionally, null included.
				typedInstance.LastUpdated = typedInstance._LastUpdated;
				typedInstance.ClientLastUpdated = typedInstance._ClientLastUpdated;
				typedInstance.Deleted = typedInstance._Deleted;
				if ((!skipDefaults || typedInstance._RowChanges != default(string)))
				{
					typedInstance.RowChanges = typedInstance._RowChanges;
				}
			}
			
			/// <summary>
			/// Reports success in every case and hands back EventPlanId as read through the getter,
			/// null included.
			/// </summary>
			[Realms.PreserveAttribute()]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				var typedInstance = ((KEventPlan)(instance));
				value = typedInstance.EventPlanId;
				return true;
			}
		}
	}
}
