// Stand-in for Xamarin.Essentials, the phone's device layer: Preferences kept in a file under the personal
// folder; DeviceInfo and DeviceDisplay describe the phone (the host may set them); Launcher shows the opened
// address through the Opened hook; Geolocation answers the device position the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object sync = new object();

        private static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify),
            "xamarinessentials.preferences.json");

        public static string Get(string key, string defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static int Get(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)
                ? number : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (sync)
            {
                var values = Load();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }

        private static Dictionary<string, string> Load()
        {
            lock (sync)
            {
                return File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
            }
        }
    }

    public enum DevicePlatform
    {
        Unknown,
        Android,
        iOS
    }

    public enum DeviceIdiom
    {
        Unknown,
        Phone,
        Tablet
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;
        public static DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;
    }

    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        // A phone screen in pixels; the host may set another.
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 1920, 3, DisplayOrientation.Portrait);
    }

    public static class Launcher
    {
        // Host hook: shows the opened address on the host's screen.
        public static Action<Uri> Opened { get; set; } = uri => Console.WriteLine("[Abrir] " + uri);

        public static Task OpenAsync(string uri)
        {
            return OpenAsync(new Uri(uri));
        }

        public static Task OpenAsync(Uri uri)
        {
            Opened(uri);
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri)
        {
            return TryOpenAsync(new Uri(uri));
        }

        public static async Task<bool> TryOpenAsync(Uri uri)
        {
            await OpenAsync(uri);
            return true;
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    public static class Geolocation
    {
        // The device's position, set by the host; null while the device has none.
        public static Location DeviceLocation { get; set; }

        // The device's location switch; while off, reads fail as on a phone with location turned off.
        public static bool Enabled { get; set; } = true;

        public static Task<Location> GetLastKnownLocationAsync()
        {
            if (!Enabled)
            {
                throw new FeatureNotEnabledException("Location services are not enabled on device.");
            }
            return Task.FromResult(DeviceLocation);
        }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }

    // Named by EventInventoryPage's using alias only.
    public static class Clipboard
    {
    }
}
