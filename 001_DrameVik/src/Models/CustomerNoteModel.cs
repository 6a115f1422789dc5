/*
 * Holds one customer note for display and editing. It has no Realm base, so setting its properties
 * writes nothing to the database.
 */
using System;

namespace DrameVik.Models
{
    public class CustomerNoteModel
    {
        public string ID { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// Nullable here, while the Realm note keeps its date as DateTimeOffset?.
        /// </summary>
        public DateTime? EventDate { get; set; }
        public string EventDateDescription2 { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string TypeDescription { get; set; }
        public string SubType { get; set; }
        public string SubTypeDescription { get; set; }
        public string TypeSubTypeDescription { get; set; }
        public string TDescription { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// A plain flag, while KCustomerNote records Deleted as a nullable timestamp.
        /// </summary>
        public bool Deleted { get; set; }
    }
}
