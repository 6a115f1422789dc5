/*
 * Holds one selectable option attached to a relationship, with a Checked state and independent
 * Deleted, IsEdited and IsNew flags.
 */
using System;

namespace DrameVik.Models
{
    public class CustomerRelationshipMultiple
    {
        public string ID { get; set; }
        public string RelationId { get; set; }
        public string CustomerId { get; set; }
        public string MultipleType { get; set; }
        public string CustomerType { get; set; }
        public string Description { get; set; }
        public bool Checked { get; set; }
        public bool Deleted { get; set; }
        public bool IsEdited { get; set; }
        public bool IsNew { get; set; }
    }
}
