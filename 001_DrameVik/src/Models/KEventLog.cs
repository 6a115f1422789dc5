/*
 * Realm-stored event log entry linking an event id to a territory and employee, with start and
 * optional end times, coordinates for each end, and nullable update, deletion and upload fields.
 */
using System;
using Realms;


namespace DrameVik.Models
{
    public class KEventLog : RealmObject
    {

        [PrimaryKey]
        public string EventLogId { get; set; }

        public string EventId { get; set; }


        public int TerritoryId { get; set; }


        public int EmployeeId { get; set; }

        /// <summary>
        /// Unlike the other dates, this one is not nullable, so an unset value reads as
        /// DateTimeOffset.MinValue.
        /// </summary>
        public DateTimeOffset StartDate { get; set; }

        public DateTimeOffset? EndDate { get; set; }

        public double? StartGeoLatitude { get; set; }

        public double? StartGeoLongitude { get; set; }

        public double? EndGeoLatitude { get; set; }

        public double? EndGeoLongitude { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public bool? Uploaded { get; set; }



    }


}
