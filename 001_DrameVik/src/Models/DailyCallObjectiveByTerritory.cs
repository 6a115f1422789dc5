/*
 * Realm-stored optional daily call objective for a territory and customer type; no primary key is
 * declared, so several rows for one pair can coexist.
 */
using Realms;
using System.Reflection;

namespace DrameVik.Models
{
	public class DailyCallObjectiveByTerritory : RealmObject, IReflectableType
	{
		[Preserve]
		public int TerritoryId { get; set; }

		[Preserve]
		public string CustomerType { get; set; }

		[Preserve]
		public int? Objective { get; set; }

		[Preserve]
		public DailyCallObjectiveByTerritory()
		{
		}

		public TypeInfo GetTypeInfo()
		{
			return TypeInfoHelper.GetInfo<DailyCallObjectiveByTerritory>();
		}
	}
}
