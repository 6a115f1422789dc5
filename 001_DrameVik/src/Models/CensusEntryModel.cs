/*
 * Holds one census entry's texts and contact type, and links it to its promotional census by Guid.
 */
using System;

namespace DrameVik.Models
{
    public class CensusEntryModel
    {
        public Guid  ID { get; set; }

        public string ContractText { get; set; }

        public string ContactType { get; set; }

        public string ContactTypeDescription { get; set; }

        /// <summary>
        /// Both dates are nullable, so an entry may lack either bound of its period.
        /// </summary>
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string InstructionText { get; set; }

        public Guid PromotionalCensusId { get; set; }
    }

}
