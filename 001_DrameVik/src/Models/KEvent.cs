/*
 * Realm record of an event keyed by EventId. It holds the customer, employee and territories the
 * event belongs to, and its planned, registered and reprogrammed dates with their Utc
 * counterparts. It also holds entry, exit and signature coordinates, a signature image and sync
 * markers. Each date that has both a local and a Utc property stores them independently, and
 * nothing here keeps the two in step.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEvent : RealmObject
    {
        [PrimaryKey]
        public string EventId { get; set; }

        public string AccompaniedBy { get; set; }
        public bool? AccompaniedByManager { get; set; }
        public string AddressId { get; set; }
        public string CanRegister { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string ContactIn { get; set; }
        public string CustomerId { get; set; }
        public int EmployeeId { get; set; }
        public string EventComment2 { get; set; }
        public string EventComments { get; set; }
        public string EventContact { get; set; }
        public string EventObjective2 { get; set; }
        public string EventObjectives { get; set; }
        public string EventRegisterType { get; set; }
        public string EventType { get; set; }
        public double EventValue { get; set; }
        public double? GeoLatitude { get; set; }
        public double? GeoLatituteIn { get; set; }
        public double? GeoLatituteOut { get; set; }
        public double? GeoLatituteSignature { get; set; }
        public double? GeoLongitud { get; set; }
        public double? GeoLongitudeIn { get; set; }
        public double? GeoLongitudeOut { get; set; }
        public double? GeoLongitudeSignature { get; set; }
        public DateTimeOffset? HostRegisterDatetime { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public int? MinutesDuration { get; set; }
        public string NotRegisterComments { get; set; }
        public string NotRegisterReason { get; set; }
        /// <summary>
        /// PlannedDate, RegisterDatetime and ReprogramDate are non-nullable, so an unset one holds
        /// default(DateTimeOffset), while their Utc counterparts can be null.
        /// </summary>
        public DateTimeOffset PlannedDate { get; set; }
        public string PromotionSpecialty { get; set; }
        public DateTimeOffset RegisterDatetime { get; set; }
        public DateTimeOffset ReprogramDate { get; set; }
        public bool? SendMail { get; set; }
        /// <summary>
        /// ShouldSync is a plain bool that starts false on new objects, while Uploaded is nullable.
        /// </summary>
        public bool ShouldSync { get; set; }
        public byte[] SignatureImage { get; set; }
        public string Status { get; set; }
        public int TerritoryId { get; set; }
        public int TerritoryId2 { get; set; }
        /// <summary>
        /// Realm keeps a DateTimeOffset as an instant without its offset, so TimeZoneHour is the
        /// only zone information stored with the record.
        /// </summary>
        public int? TimeZoneHour { get; set; }
        public bool? Uploaded { get; set; }
        /// <summary>
        /// Unlike the other Utc dates, UtcHostRegisterDatetime is non-nullable while
        /// HostRegisterDatetime is nullable.
        /// </summary>
        public DateTimeOffset UtcHostRegisterDatetime { get; set; }
        public DateTimeOffset? UtcPlannedDate { get; set; }
        public DateTimeOffset? UtcRegisterDatetime { get; set; }
        public DateTimeOffset? UtcReprogramDate { get; set; }
        public bool? WithoutInventory { get; set; }
        public bool? WithoutSamples { get; set; }
        public bool? WithoutSignature { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
