/*
 * Holds one political-map contact of a customer as a plain in-memory object. It has no Realm base,
 * so changes write nothing by themselves.
 */
using System;

namespace DrameVik.Models
{
    public class CustomerPoliticalMapModel
    {
        public string ID { get; set; }
        public string CustomerId { get; set; }
        public string Activity { get; set; }
        public string Area { get; set; }
        public string AreaDescription { get; set; }
        /// <summary>
        /// KCustomerPoliticalMap keeps this value as DateTimeOffset?. Extend's ToSafeDateTime2 and
        /// ToTimeOffset convert between the two types and keep null as null.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public string ContactPeople { get; set; }
        public string CustomerType { get; set; }
        public string Decision { get; set; }
        public string DecisionDescription { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Interest { get; set; }
        public string Name { get; set; }
        public string OtherInfo { get; set; }
        public string Phone { get; set; }
        public string Position { get; set; }
        public string PositionDescription { get; set; }
        public string Style { get; set; }
        public string StyleDescription { get; set; }
        /// <summary>
        /// Deleted, IsEdited and IsNew are independent flags. Nothing in this class keeps them
        /// consistent, so all three can be true at once.
        /// </summary>
        public bool Deleted { get; set; }
        public bool IsEdited { get; set; }
        public bool IsNew { get; set; }
    }
}
