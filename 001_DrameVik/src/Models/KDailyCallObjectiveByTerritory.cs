/*
 * Realm-stored call objective per territory and customer type, keyed by
 * DailyCallObjectiveByTerritoryId, with nullable LastUpdated and Deleted timestamps kept
 * alongside.
 */
using System;
using System.Reflection;
using Realms;

namespace DrameVik.Models
{
	public class KDailyCallObjectiveByTerritory : RealmObject, IReflectableType
	{
		/// <summary>
		/// Realm rejects adding a second object with an existing key unless the add is done as an
		/// update.
		/// </summary>
		[Preserve]
		[PrimaryKey]
		public int DailyCallObjectiveByTerritoryId { get; set; }

		[Preserve]
		public int TerritoryId { get; set; }

		[Preserve]
		public string CustomerType { get; set; }

		[Preserve]
		public int? Objective { get; set; }

		[Preserve]
		public DateTimeOffset? LastUpdated { get; set; }

		[Preserve]
		public DateTimeOffset? Deleted { get; set; }

		[Preserve]
		public KDailyCallObjectiveByTerritory()
		{
		}

		public TypeInfo GetTypeInfo()
		{
			return TypeInfoHelper.GetInfo<KDailyCallObjectiveByTerritory>();
		}
	}
}
