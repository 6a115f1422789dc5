/*
 * Census-related data shapes: a contact type label on its own, and a registration row linking a
 * census, a customer and a detail by string ids. It also has a census entry with contract and
 * instruction text and an optional date range, and a detail record with a status and nullable
 * timestamps.
 */
using DrameVik.Services;
using System;

namespace DrameVik.Models
{
    public class EventCensoModel
    {
        public string ContactTypeDescription { get; set; }
    }
    public class EventCensoModelRegistro
    {
        public string PromotionalCensusId { get; set; }
        public string CustomerId { get; set; }
        public string PromotionalCensusDetailId { get; set; }
        public string ContactType { get; set; }
        public string ContactTypeDescription { get; set; }
    }
    public class CensusEntry
    {
        public Guid ID { get; set; }
        public string ContractText { get; set; }

        public string ContactType { get; set; }
        public string ContactTypeDescription { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string InstructionText { get; set; }
        /// <summary>
        /// PromotionalCensusId is a Guid here but a string in PromotionalCensusdetail, so matching
        /// the two needs a conversion.
        /// </summary>
        public Guid PromotionalCensusId { get; set; }
    }

    public class PromotionalCensusdetail
    {
        public Guid promotional_census_detail_id { get; set; }
        public string promotional_census_id { get; set; }
        public string contact_type { get; set; }
        public string contact_type_description { get; set; }
        public string status { get; set; }
        public DateTime? last_updated { get; set; }
        public DateTime? client_last_updated { get; set; }
        public DateTime? deleted { get; set; }
    }

  

}
