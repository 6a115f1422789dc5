using System;

namespace DrameVik.Services
{
    /// <summary>
    /// A GPS point in decimal degrees.
    /// </summary>
    public class Coordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public Coordinates(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }

    public enum UnitOfLength
    {
        Kilometers,
        Meters,
        Miles
    }

    public static class CoordinatesDistanceExtensions
    {
        /// <summary>
        /// Great-circle (haversine) distance between two points. With no second point (nothing
        /// uploaded yet) the distance is double.MaxValue, so the point always counts as far away.
        /// </summary>
        public static double DistanceTo(this Coordinates baseCoordinates, Coordinates targetCoordinates, UnitOfLength unitOfLength = UnitOfLength.Kilometers)
        {
            if (baseCoordinates == null || targetCoordinates == null)
                return double.MaxValue;

            double lat1 = baseCoordinates.Latitude * Math.PI / 180;
            double lat2 = targetCoordinates.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLon = (targetCoordinates.Longitude - baseCoordinates.Longitude) * Math.PI / 180;

            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double km = 6371.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

            switch (unitOfLength)
            {
                case UnitOfLength.Meters:
                    return km * 1000;
                case UnitOfLength.Miles:
                    return km / 1.609344;
                default:
                    return km;
            }
        }
    }
}
