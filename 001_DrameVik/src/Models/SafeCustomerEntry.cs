/*
 * Mirrors the list names of CustomerEntry but holds only strings, with the customer identified by
 * a string CustomerId. No constructor creates the lists, so each one is null until assigned.
 */
using System.Collections.Generic;

namespace DrameVik.Models {
	public class SafeCustomerEntry {
		public string CustomerId { get; set; }
		public List<string> AddessInfo { get; set; }
		public List<string> PhonesInfo { get; set; }
		public List<string> CustomerCallPlansInfo { get; set; }
		public List<string> CustomerParameterValuesInfo { get; set; }
		public List<string> CustomerRelationsInfo { get; set; }
		public List<string> CustomerSchedulesInfo { get; set; }
		public List<string> ValidationInfo { get; set; }
		public List<string> CustomerPoliticalMapInfo { get; set; }
		public List<string> CustomerNoteInfo { get; set; }
	}
}
