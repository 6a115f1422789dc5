/*
 * Realm record of one synchronization keyed by SynchronizationHistoryId. It holds employee and
 * territory ids, device, system and application details, the duration in seconds, coordinates, and
 * the sync time with its Utc form and TimeZoneHour.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSynchronizationHistory : RealmObject
    {
        [PrimaryKey]
        public string SynchronizationHistoryId { get; set; }

        public string ApplicationVersion { get; set; }
        public string DeviceId { get; set; }
        /// <summary>
        /// DurationSeconds is nullable, so a missing duration is null rather than 0.
        /// </summary>
        public int? DurationSeconds { get; set; }
        public int EmployeeId { get; set; }
        public double? GeoLatitude { get; set; }
        public double? GeoLongitud { get; set; }
        public DateTimeOffset? SynchronizationDatetime { get; set; }
        public string SynchronizationDevice { get; set; }
        public string SynchronizationSo { get; set; }
        public string SynchronizationType { get; set; }
        public int TerritoryId { get; set; }
        public int? TimeZoneHour { get; set; }
        public DateTimeOffset? UtcSynchronizationDatetime { get; set; }
    }
}
