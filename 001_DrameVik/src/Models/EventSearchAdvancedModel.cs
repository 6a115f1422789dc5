/*
 * Collects the criteria of an advanced event search: catalog selections, three-state event kind
 * and status flags, an optional date range, free-text Brick and CP, plain date-filter switches and
 * lists for multi-value choices. Nothing is initialized, so every selection, date and list reads
 * as null until it is set.
 */
using System;
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class EventSearchAdvancedModel
    {
        public UserCatalogInfo Specialty { get; set; }
        public UserCatalogInfo Marketing { get; set; }
        public UserCatalogInfo ContactEvent { get; set; }
        public UserCatalogInfo Category { get; set; }
        public UserCatalogInfo Rx { get; set; }
        public bool? NonVisited { get; set; }
        public bool? ProgressEvent { get; set; }
        public bool? ExpressEvent { get; set; }
        public bool? VapEvent { get; set; }
        public bool? VpEvent { get; set; }
        public bool? VirtualEvent { get; set; }
        public bool? EventClosed { get; set; }
        public bool? VirtualFinishedEvent { get; set; }
        public UserCatalogInfo AddressType { get; set; }
        /// <summary>
        /// StartDate and EndDate are independent nullable values; nothing here checks that
        /// StartDate comes before EndDate or that both are set together.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Brick { get; set; }
        public string CP { get; set; }
        /// <summary>
        /// Non-nullable, so these default to false and cannot express an unset state the way the
        /// event flags above can.
        /// </summary>
        public bool DateFilterNa { get; set; }
        public bool DateFilterPlan { get; set; }
        public bool DateFilterReg { get; set; }
        public UserCatalogInfo Target { get; set; }
        public UserCatalogInfo CallGoal { get; set; }
        public UserCatalogInfo CpZone { get; set; }
        public string Flags { get; set; }
        public UserCatalogInfo GeographyType { get; set; }
        public UserCatalogInfo State { get; set; }
        public UserCatalogInfo City { get; set; }
        public UserCatalogInfo Municipality { get; set; }
        public List<string> Specialties { get; set; }
        public List<string> Targets { get; set; }
        public List<int?> CallGoals { get; set; }
        public List<string> Marketings { get; set; }
        public List<string> Categories { get; set; }
    }
}
