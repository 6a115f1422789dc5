/*
 * Holds one relationship between two customers as a plain object with no Realm base, along with
 * display texts for the linked customer.
 */
using System;

namespace DrameVik.Models
{
    public class CustomerRelationshipModel
    {
        public string ID { get; set; }
        /// <summary>
        /// ParentCustomerID and CustomerID are unrelated strings here, and nothing stops them from
        /// holding the same id.
        /// </summary>
        public string ParentCustomerID { get; set; }
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddressLine { get; set; }
        public string CustomerType { get; set; }
        public string CustomerTypeDescription { get; set; }
        public string SpecialtyDescription { get; set; }
        public string RelationshipType { get; set; }
        public string RelationshipTypeDescription { get; set; }
        public string RelationshipSubType { get; set; }
        public string RelationshipSubTypeDescription { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// The three state flags are independent, and nothing in the class keeps them consistent.
        /// </summary>
        public bool Deleted { get; set; }
        public bool IsEdited { get; set; }
        public bool IsNew { get; set; }
    }
}
