/*
 * Holds one checkable option linked to an event, with independent Deleted, IsEdited and IsNew
 * flags.
 */
using System;

namespace DrameVik.Models
{
    public class EventAccompaniedMultipleModel
    {
        public string ID { get; set; }
        public string EventId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Checked { get; set; }
        public bool Deleted { get; set; }
        public bool IsEdited { get; set; }
        public bool IsNew { get; set; }
    }
}
