// Stand-in for Plugin.Geolocator: the position is the device position the host set on the
// Xamarin.Essentials stand-in (Geolocation.DeviceLocation).
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new DeviceGeolocator();

        private sealed class DeviceGeolocator : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;

            public async Task<Position> GetPositionAsync(TimeSpan? timeout = null)
            {
                var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                if (location == null)
                {
                    throw new InvalidOperationException("El dispositivo no tiene posición.");
                }
                return new Position { Latitude = location.Latitude, Longitude = location.Longitude };
            }
        }
    }
}
