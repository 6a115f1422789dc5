/*
 * Holds one schedule entry for a customer address as plain settable properties.
 */
using System;

namespace DrameVik.Models
{
    public class CustomerScheduleModel
    {
        public string ID { get; set; }
        public string FullAddressLine { get; set; }
        public string FullDescriptionPrevio { get; set; }
        public bool Deleted { get; set; }
        public string AddressId { get; set; }
        public string ScheduleOwner { get; set; }
        public string ScheduleType { get; set; }
        public string BestWeek { get; set; }
        public string BestDay { get; set; }
        /// <summary>
        /// The times are strings, so nothing here checks their format or that StartTime comes
        /// before EndTime.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
