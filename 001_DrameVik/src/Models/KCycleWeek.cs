/*
 * Defines a Realm-persisted record of a numbered week in a cycle, with nullable start, end,
 * sync-flag, last-updated and deleted values. Every property getter and setter branches on
 * IsManaged. Before the object is added to a Realm, values live in the private backing fields and
 * each set raises PropertyChanged. Once managed, reads and writes go straight to the Realm storage
 * accessors, and the backing fields are no longer read.
 */
using Realms;
using System;

namespace DrameVik.Models
{
	/// <summary>
	/// Preserve on all members keeps the properties and the parameterless constructor from being
	/// stripped by the linker, since Realm reaches them only by reflection.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class KCycleWeek : RealmObject
	{
		/// <summary>
		/// These fields hold state only while the object is unmanaged; values set here are what
		/// Realm copies in when the object is first added.
		/// </summary>
		private int _CycleWeekId;
		private int _CycleId;
		private int _Week;
		private DateTimeOffset? _StartDate;
		private DateTimeOffset? _EndDate;
		private bool? _ShouldSync;
		private DateTimeOffset? _LastUpdated;
		private DateTimeOffset? _Deleted;

		[PrimaryKey]
		[Preserve]
		public int CycleWeekId { 
			get { 
				if (IsManaged)
					return (int)GetRealmIntegerValue<int>(nameof(CycleWeekId));
				return _CycleWeekId;
			} 
			// Setting the key on an unmanaged object is free, and it becomes fixed when the object
			// is added to a Realm.
			set { 
				if(!IsManaged)
				{
					_CycleWeekId = value;
					RaisePropertyChanged(nameof(CycleWeekId));
				}
				else
				{
					// Unlike the other integer properties, the key goes through the unique variant
					// of the setter because it is the PrimaryKey.
					SetRealmIntegerValueUnique<int>(nameof(CycleWeekId), value);
				}
			}
		}

		/// <summary>
		/// فازموعدی <br>
		/// Cycle
		/// </summary>
		[Preserve]
		public int CycleId
		{
			get
			{
				if (IsManaged)
					return (int)GetRealmIntegerValue<int>(nameof(CycleId));
				return _CycleId;
			}
			set
			{
				if (!IsManaged)
				{
					_CycleId = value;
					RaisePropertyChanged(nameof(CycleId));
				}
				else
				{
					// The managed setter writes to the Realm, so it needs an open write
					// transaction like the other managed setters.
					SetRealmIntegerValue<int>(nameof(CycleId), value);
				}
			}
		}
		
		/// <summary>
		/// هفته <br>
		/// Week
		/// </summary>
		[Preserve]
		public int Week
		{
			get
			{
				if (IsManaged)
					return (int)GetRealmIntegerValue<int>(nameof(Week));
				return _Week;
			}
			set
			{
				if (!IsManaged)
				{
					_Week = value;
					RaisePropertyChanged(nameof(Week));
				}
				else
				{
					SetRealmIntegerValue<int>(nameof(Week), value);
				}
			}
		}
		
		/// <summary>
		/// تاریخ شروع <br>
		/// StartDate
		/// </summary>
		[Preserve]
		public DateTimeOffset? StartDate
		{
			// A null date round-trips as null in both branches, because the managed accessors are
			// the nullable forms.
			get
			{
				if (IsManaged)
					return GetNullableDateTimeOffsetValue(nameof(StartDate));
				return _StartDate;
			}
			set
			{
				if (!IsManaged)
				{
					_StartDate = value;
					RaisePropertyChanged(nameof(StartDate));
				}
				else
				{ 
					SetNullableDateTimeOffsetValue(nameof(StartDate), value);
				}
			}
		}
		
		/// <summary>
		/// تاریخ پایان <br>
		/// EndDate
		/// </summary>
		[Preserve]
		public DateTimeOffset? EndDate
		{
			get
			{
				if (IsManaged)
					return GetNullableDateTimeOffsetValue(nameof(EndDate));
				return _EndDate;
			}
			set
			{
				if (!IsManaged)
				{
					_EndDate = value;
					RaisePropertyChanged(nameof(EndDate));
				}
				else
				{
					SetNullableDateTimeOffsetValue(nameof(EndDate), value);
				}
			}
		}


		/// <summary>
		/// باید آپلود شود <br>
		/// ShouldSync
		/// </summary>
		[Preserve]
		public bool? ShouldSync
		{
			get
			{
				// ShouldSync has three states, true, false and null, and null is kept distinct
				// from false when stored.
				if (IsManaged)
					return GetNullableBooleanValue(nameof(ShouldSync));
				return _ShouldSync;
			}
			set
			{
				if (!IsManaged)
				{
					_ShouldSync = value;
					RaisePropertyChanged(nameof(ShouldSync));
				}
				else
				{
					SetNullableBooleanValue(nameof(ShouldSync), value);
				}
			}
		}

		/// <summary>
		/// آخرین بروزرسانی <br>
		/// LastUpdated
		/// </summary>
		[Preserve]
		public DateTimeOffset? LastUpdated
		{
			get
			{
				if (IsManaged)
					return GetNullableDateTimeOffsetValue(nameof(LastUpdated));
				return _LastUpdated;
			}
			set
			{
				if (!IsManaged)
				{
					_LastUpdated = value;
					RaisePropertyChanged(nameof(LastUpdated));
				}
				else
				{
					SetNullableDateTimeOffsetValue(nameof(LastUpdated), value);
				}
			}
		}

		/// <summary>
		/// حذف شده <br>
		/// Deleted
		/// </summary>
		[Preserve]
		public DateTimeOffset? Deleted
		{
			get
			{
				if (IsManaged)
					return GetNullableDateTimeOffsetValue(nameof(Deleted));
				return _Deleted;
			}
			set
			{
				if (!IsManaged)
				{
					_Deleted = value;
					RaisePropertyChanged(nameof(Deleted));
				}
				else
				{
					// Like the other managed setters, this relies on Realm for change notification
					// rather than calling RaisePropertyChanged.
					SetNullableDateTimeOffsetValue(nameof(Deleted), value);
				}
			}
		}


		/// <summary>
		/// بازده هفته های چرخها <br>
		/// KCycleWeek
		/// </summary>
		[Preserve]
		public KCycleWeek() { }
	}
}
