/*
 * Defines a record stored by Realm for an institution, keyed by customer ID, with type, company,
 * link fields and optional timestamps and flags.
 */
using System;
using Realms;

namespace DrameVik.Models
{
	public class KInstitution : RealmObject
	{
		/// <summary>
		/// Realm primary key, so a realm holds at most one KInstitution per CustomerId.
		/// </summary>
		[PrimaryKey]
		public string CustomerId { get; set; }

		public string InstitutionType { get; set; }

		public string InstitutionSubtype { get; set; }

		public string CompanyId { get; set; }

		public string Url { get; set; }

		public string Social { get; set; }

		public DateTimeOffset? LastUpdated { get; set; }

		public DateTimeOffset? ClientLastUpdated { get; set; }

		public DateTimeOffset? Deleted { get; set; }

		public string RowChanges { get; set; }

		public bool? Uploaded { get; set; }
	}
}
