/*
 * Has the same fields as PromotionalCensusdetail: a Guid detail id, a string census id, contact
 * type, status and three nullable timestamps for updates and deletion.
 */
using DrameVik.Services;
using System;

namespace DrameVik.Models
{
    public class PromotionalCensusdetailModel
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
