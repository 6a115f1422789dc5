/*
 * A customer check-in and check-out record stored in Realm. It holds each time both as recorded
 * and in UTC, along with the zone hour and the coordinates for each end.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerInOut : RealmObject
    {
        [PrimaryKey]
        public string CustomerInOutId { get; set; }

        public DateTimeOffset? CheckIn { get; set; }
        public DateTimeOffset? CheckOut { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string CustomerId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        /// <summary>
        /// Each coordinate is nullable on its own, so a latitude can be present without its
        /// longitude.
        /// </summary>
        public double? LatitudeIn { get; set; }
        public double? LatitudeOut { get; set; }
        public double? LongitudeIn { get; set; }
        public double? LongitudeOut { get; set; }
        public int TerritoryId { get; set; }
        /// <summary>
        /// With UtcCheckIn, this feeds Extend.ToSafeDateTimeCalculatingByOffset. For example, 15:00
        /// UTC with -5 gives 10:00. The method needs an int, so a null value must be resolved
        /// first.
        /// </summary>
        public int? TimeZoneHour { get; set; }
        public bool Uploaded { get; set; }
        public DateTimeOffset? UtcCheckIn { get; set; }
        public DateTimeOffset? UtcCheckOut { get; set; }
    }
}
