// Stand-in for the Geolocation package: great-circle distance (haversine) and the latitude/longitude box
// around a point, on a sphere of the Earth's mean radius.
using System;

namespace Geolocation
{
    public enum DistanceUnit
    {
        Miles,
        NauticalMiles,
        Kilometers,
        Meters
    }

    public static class GeoCalculator
    {
        internal static double EarthRadius(DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Miles: return 3958.7613;
                case DistanceUnit.NauticalMiles: return 3440.0648;
                case DistanceUnit.Meters: return 6371008.8;
                default: return 6371.0088;
            }
        }

        internal static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        public static double GetDistance(double originLatitude, double originLongitude, double destinationLatitude,
            double destinationLongitude, int decimalPlaces = 1, DistanceUnit distanceUnit = DistanceUnit.Miles)
        {
            double dLat = ToRadians(destinationLatitude - originLatitude);
            double dLon = ToRadians(destinationLongitude - originLongitude);
            double a = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(ToRadians(originLatitude)) * Math.Cos(ToRadians(destinationLatitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            double angle = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return Math.Round(angle * EarthRadius(distanceUnit), decimalPlaces);
        }
    }

    // The smallest latitude/longitude box holding every point within the distance of the centre.
    public class CoordinateBoundaries
    {
        public CoordinateBoundaries(double latitude, double longitude, double distance, DistanceUnit distanceUnit = DistanceUnit.Miles)
        {
            double latDelta = distance / GeoCalculator.EarthRadius(distanceUnit) * 180 / Math.PI;
            double lonDelta = latDelta / Math.Cos(GeoCalculator.ToRadians(latitude));
            MinLatitude = Math.Max(latitude - latDelta, -90);
            MaxLatitude = Math.Min(latitude + latDelta, 90);
            MinLongitude = Math.Max(longitude - lonDelta, -180);
            MaxLongitude = Math.Min(longitude + lonDelta, 180);
        }

        public double MinLatitude { get; }
        public double MaxLatitude { get; }
        public double MinLongitude { get; }
        public double MaxLongitude { get; }
    }
}

namespace GeolocationNetStandard
{
    // Stand-in: EventPreview2Page imports this namespace and uses nothing from it.
    internal static class Unused
    {
    }
}
