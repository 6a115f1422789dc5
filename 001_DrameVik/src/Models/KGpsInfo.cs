/*
 * Stores one location sample as a Realm object: latitude and longitude as doubles, the event time,
 * the user name and battery readings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;
using System;

namespace DrameVik.Models
{
    public class KGpsInfo : RealmObject
    {
        /// <summary>
        /// As the Realm primary key, this string Id must be distinct for each stored sample.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }

        public int ServiceId { get; set; }

        public int TerritoryId { get; set; }

        public DateTimeOffset EventDate { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string UserName { get; set; }

        public int? EnviadoServicio { get; set; }

        public int? ChargePercent { get; set; }

        public string BatteryStatus { get; set; }
    }
}
