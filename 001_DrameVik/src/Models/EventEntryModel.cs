/*
 * Holds what was recorded for one event: description texts, customer coordinates, status, register
 * time and type codes. EventModel carries one in its EventEntry property.
 */
using System;

namespace DrameVik.Models
{
    public class EventEntryModel
    {
        

        public string ID { get; set; }

        public string ObjectiveDescription { get; set; }

        public string CommentDescription { get; set; }

        public string OneNoteDescription { get; set; }

        public double? CustomerLatitude { get; set; }

        public double? CustomerLongitude { get; set; }

        public string Status { get; set; }

        public DateTime? RegisterDateTime { get; set; }

        public string EventType { get; set; }

        public string ERegisterType { get; set; }

        public EventEntryModel()
        {
        }
    }
}
