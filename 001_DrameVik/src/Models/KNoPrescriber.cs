/*
 * Defines a record stored by Realm for a person, keyed by customer ID, with title, gender, prefix
 * and style text and a birth date split into parts.
 */
using System;
using Realms;

namespace DrameVik.Models
{
	public class KNoPrescriber : RealmObject
	{
		[PrimaryKey]
		public string CustomerId { get; set; }

		public string Title { get; set; }

		public string Gender { get; set; }

		public string PrefixCode { get; set; }

		public string SocialStyle { get; set; }

		/// <summary>
		/// Year, month and day are nullable separately, so any part can be stored as unknown.
		/// </summary>
		public int? BirthYear { get; set; }

		public int? BirthMonth { get; set; }

		public int? BirthDay { get; set; }

		public DateTimeOffset? LastUpdated { get; set; }

		public DateTimeOffset? ClientLastUpdated { get; set; }

		public DateTimeOffset? Deleted { get; set; }

		public string RowChanges { get; set; }

		public bool? Uploaded { get; set; }
	}
}
