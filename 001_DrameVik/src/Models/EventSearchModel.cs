/*
 * Holds search criteria for events; either end of the date range can be left null.
 */
using System;

namespace DrameVik.Models
{
    public class EventSearchModel
    {
        public string[] CustomerIdAux { get; set; }
        public string CustomerType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
