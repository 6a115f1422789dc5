// Stand-in for Xamarin.Forms.GoogleMaps: a Map lists its pins and keeps the region it was moved to;
// Position, Distance and MapSpan do the geometry. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90), 90);
            // Longitude is kept as given in this stub, while the library clamps it to the range
            // -180 to 180, as it does latitude to -90 to 90.
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Kilometers => Meters / 1000;
        public double Miles => Meters / 1609.344;

        public static Distance FromKilometers(double kilometers)
        {
            return new Distance(kilometers * 1000);
        }

        public static Distance FromMiles(double miles)
        {
            return new Distance(miles * 1609.344);
        }
    }

    public sealed class MapSpan
    {
        private const double MetersPerDegree = 6371008.8 * Math.PI / 180;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = Math.Min(latitudeDegrees, 180);
            LongitudeDegrees = Math.Min(longitudeDegrees, 360);
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }
        public Distance Radius => new Distance(LatitudeDegrees / 2 * MetersPerDegree);

        // The span holding the circle of that radius around the centre.
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2 * radius.Meters / MetersPerDegree;
            double longitudeDegrees = latitudeDegrees / Math.Max(Math.Cos(center.Latitude * Math.PI / 180), 1e-6);
            return new MapSpan(center, latitudeDegrees, longitudeDegrees);
        }
    }

    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker(Color color)
        {
            return new BitmapDescriptor(color);
        }
    }

    public class Pin
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public BitmapDescriptor Icon { get; set; }
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public bool IsShowingUser { get; set; }

        // The region last moved to.
        public MapSpan VisibleRegion { get; private set; }

        /// <summary>
        /// The animate argument is ignored and the span is stored at once in this stub; the library
        /// moves the map's camera, and VisibleRegion follows the region the map then shows.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            VisibleRegion = mapSpan;
        }
    }
}

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    // Stand-in: LocationsPage imports this namespace and uses nothing from it.
    internal static class Unused
    {
    }
}
