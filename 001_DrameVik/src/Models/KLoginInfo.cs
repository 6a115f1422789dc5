/*
 * Realm-stored login record keyed by the string Id, holding User and Pass, module, entity and
 * service identifiers, a remember-me flag, and timestamps for login, server check-in, sleep,
 * resume and statistics sync.
 */
using System;
using System.Reflection;

using Realms;

namespace DrameVik.Models
{
	public class KLoginInfo : RealmObject,IReflectableType
	{
		[Preserve]
		[PrimaryKey]
		public string Id { get; set; }

		/// <summary>
		/// Unlike the later dates this one is not nullable, so an unset row holds
		/// default(DateTimeOffset).
		/// </summary>
		[Preserve]
		public DateTimeOffset LastLoginDate { get; set; }

		[Preserve]
		public bool RememberMe { get; set; }

		[Preserve]
		public string User { get; set; }

		[Preserve]
		public string Pass { get; set; }

		[Preserve]
		public string ModuleCode { get; set; }

		[Preserve]
		public string EntityId { get; set; }

		[Preserve]
		public string ServiceId { get; set; }

		[Preserve]
		public DateTimeOffset? LoginDate { get; set; }

		[Preserve]
		public DateTimeOffset? LastCheckInOnServerDate { get; set; }
		[Preserve]
		public DateTimeOffset? LastOnSleepDate { get; set; }
		[Preserve]
		public DateTimeOffset? LastOnResumeDate { get; set; }

		[Preserve]
		public DateTimeOffset? LastSyncStatisticsDate { get; set; }

		/// <summary>
		/// Kept as a plain string; nothing here fixes its format.
		/// </summary>
		[Preserve]
		public string LastTimeZone { get; set; }

		[Preserve]
		public KLoginInfo()
		{
		}



		public TypeInfo GetTypeInfo()
		{
			return TypeInfoHelper.GetInfo<KLoginInfo>();
		}
	}
}
