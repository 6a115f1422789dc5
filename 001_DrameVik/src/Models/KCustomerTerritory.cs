/*
 * Realm record keyed by CustomerTerritoryId that holds both a CustomerId and a TerritoryId,
 * together with the classification strings, call settings, ten external ids, coordinates and sync
 * markers kept for that pair. Nothing here enforces one record per CustomerId and TerritoryId;
 * only the string key is unique.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerTerritory : RealmObject
    {
        [PrimaryKey]
        public string CustomerTerritoryId { get; set; }

        public string CallAddressId { get; set; }
        /// <summary>
        /// CallGoal is a non-nullable int, so a record created without it stores 0.
        /// </summary>
        public int CallGoal { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string ContactIn { get; set; }
        public string CurrentCategory { get; set; }
        public string CurrentSpeciality { get; set; }
        public string CurrentValue { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// CustomerRx is a plain bool, so false also stands for never set, unlike the nullable
        /// Sequence and VirtualCall flags below.
        /// </summary>
        public bool CustomerRx { get; set; }
        public string ExternalId1 { get; set; }
        public string ExternalId2 { get; set; }
        public string ExternalId3 { get; set; }
        public string ExternalId4 { get; set; }
        public string ExternalId5 { get; set; }
        public string ExternalId6 { get; set; }
        public string ExternalId7 { get; set; }
        public string ExternalId8 { get; set; }
        public string ExternalId9 { get; set; }
        public string ExternalId10 { get; set; }
        public string Flags { get; set; }
        /// <summary>
        /// Latitude and longitude are separate nullable doubles, and either can be null on its own.
        /// </summary>
        public double? GeoLatitude { get; set; }
        public double? GeoLongitud { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string MarketingValue { get; set; }
        public string PrescriberSubtype { get; set; }
        public string PrescriberType { get; set; }
        public string PromotionSpecialty { get; set; }
        public bool? Sequence1 { get; set; }
        public bool? Sequence2 { get; set; }
        public bool? Sequence3 { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? StatusChangeDate { get; set; }
        public int TerritoryId { get; set; }
        public bool? Uploaded { get; set; }
        public bool? VirtualCall { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
