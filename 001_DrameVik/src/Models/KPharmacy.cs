/*
 * Defines a record stored by Realm for a pharmacy, keyed by customer ID, with the same fields as
 * KInstitution but a pharmacy type and subtype.
 */
using System;
using Realms;

namespace DrameVik.Models
{
	public class KPharmacy : RealmObject
	{
		[PrimaryKey]
		public string CustomerId { get; set; }

		public string PharmacyType { get; set; }

		public string PharmacySubtype { get; set; }

		public string CompanyId { get; set; }

		public string Url { get; set; }

		public string Social { get; set; }

		/// <summary>
		/// Nullable, so a missing timestamp is stored as absent rather than as a default date.
		/// </summary>
		public DateTimeOffset? LastUpdated { get; set; }

		public DateTimeOffset? ClientLastUpdated { get; set; }

		public DateTimeOffset? Deleted { get; set; }

		public string RowChanges { get; set; }

		public bool? Uploaded { get; set; }
	}
}
