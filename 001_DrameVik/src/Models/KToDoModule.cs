using System;
using Realms;

namespace DrameVik.Models
{
    public class KToDoModule : RealmObject
    {
        [PrimaryKey]
        public string ToDoModuleId { get; set; }

        public string AccountId { get; set; }
        public string AddressId { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? CompletedDatetime { get; set; }
        public string CompletedNote { get; set; }
        public string CompletedNoteType { get; set; }
        public string CreatedNote { get; set; }
        public DateTimeOffset? CreationDatetime { get; set; }
        public string CustomerId { get; set; }
        public string Description { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        /// <summary>
        /// KCustomerId is a separate string from CustomerId, and nothing here keeps the two equal.
        /// </summary>
        public string KCustomerId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public string Status { get; set; }
        public string Subtype { get; set; }
        public int TerritoryId { get; set; }
        public int? TimeZoneHour { get; set; }
        public string ToDoDescription { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Uploaded is a plain bool, so new records start as false.
        /// </summary>
        public bool Uploaded { get; set; }
        public DateTimeOffset? UtcCompletedDatetime { get; set; }
        public DateTimeOffset? UtcCreationDatetime { get; set; }
        public DateTimeOffset? UtcEndDate { get; set; }
        public DateTimeOffset? UtcStartDate { get; set; }
    }
}
