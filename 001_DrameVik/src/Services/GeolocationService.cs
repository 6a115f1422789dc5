using System;
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Services
{
    /// <summary>
    /// Uploads single GPS fixes as they arrive (GPS rule value 1).
    /// </summary>
    public class GeolocationService
    {
        /// <summary>
        /// Stores the fix as a pending KGpsInfo and posts it to Gps/Post at once; a fix the server
        /// confirms is marked sent, one that fails stays pending for the next sync. The fix then
        /// becomes the last uploaded point the next fixes are measured from.
        /// </summary>
        public async void SaveInWebOneTime(double latitude, double longitude, DateTime eventDate, string territoryId, string territoryDesc, string serviceId)
        {
            var battery = App.batteryService;
            var point = new KGpsInfo
            {
                Id = Guid.NewGuid().ToString(),
                ServiceId = serviceId.ToInt(),
                TerritoryId = territoryId.ToInt(),
                EventDate = eventDate.ToTimeOffset(),
                Latitude = latitude,
                Longitude = longitude,
                UserName = territoryDesc,
                ChargePercent = battery?.RemainingChargePercent,
                BatteryStatus = battery?.Status.ToString()
            };
            var entry = new GpsEntry { GpsInfo = new List<KGpsInfo> { point } };
            var dbService = new DBService();
            dbService.SaveGpsUploaded(entry);

            App.LastKnowLocationUploaded = new Coordinates(latitude, longitude);
            App.LastKnowLocationTime = eventDate;
            Global.Default.GpsFirsTime = false;

            try
            {
                var sent = await new ApiService().SaveGps(dbService.GetGpsInfoToPost(), serviceId);
                if (sent != null && sent.GpsInfo != null)
                    new DBService().SaveGpsUploaded(sent);
            }
            catch (Exception)
            {
                // Offline or refused: the points stay pending and go with the next sync.
            }
        }
    }
}
