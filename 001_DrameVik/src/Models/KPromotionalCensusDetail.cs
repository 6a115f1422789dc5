/*
 * Realm record keyed by its own id that belongs to a census through PromotionalCensusId and names
 * one contact type.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KPromotionalCensusDetail : RealmObject
    {
        [PrimaryKey]
        public string PromotionalCensusDetailId { get; set; }

        public string PromotionalCensusId { get; set; }
        public string ContactType { get; set; }
        public string ContactTypeDescription { get; set; }
    }
}
