/*
 * Holds one clarification note of an event along with its type and subtype texts and its edit
 * flags.
 */
using System;

namespace DrameVik.Models
{
    public class EventNoteClarificationModel
    {
        public string ID { get; set; }
        public string EventId { get; set; }
        /// <summary>
        /// Not nullable: unset, it is DateTime.MinValue, unlike CustomerNoteModel's nullable
        /// EventDate.
        /// </summary>
        public DateTime EventDate { get; set; }
        public string Type { get; set; }
        public string TypeDescription { get; set; }
        public string SubType { get; set; }
        public string SubTypeDescription { get; set; }
        public string TypeSubTypeDescription { get; set; }
        public string TDescription { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Each flag is a separate bool, and nothing in the class ties them to one another.
        /// </summary>
        public bool IsEditable { get; set; }
        public bool IsNewAssigned { get; set; }
        public bool Deleted { get; set; }
        public bool IsEdited { get; set; }
    }
}
