// The phone's device classes the app asks DependencyService for (the Android head's part), as plain device
// stand-ins: notifications are scheduled and shown on the host's screen when due, the battery is full, the
// position is the one the gps command or DRAMEVIK_GPS sets, and files go under the personal folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DrameVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace DrameVik.Host
{
    public static partial class Start
    {
        static void RegisterDevices()
        {
            DependencyService.RegisterSingleton<INotificationManager>(new Notifications());
            DependencyService.RegisterSingleton<IBattery>(new Battery());
            DependencyService.RegisterSingleton<IGeolocationService>(Gps.Device);
            DependencyService.RegisterSingleton<ILocationHelper>(Gps.Device);
            DependencyService.RegisterSingleton<IFileHelperService>(new Files());
        }
    }

    public sealed class Notifications : INotificationManager
    {
        readonly List<Timer> timers = new List<Timer>();
        int last;

        public event EventHandler NotificationReceived;

        public void Initialize()
        {
        }

        public int ScheduleNotification(string title, string message, DateTime when, string data)
        {
            int id = Interlocked.Increment(ref last);
            Start.phone?.Show("[Notificación programada " + when.ToString("dd/MM/yyyy HH:mm") + "] " + title + ": " + message);
            var due = when - DateTime.Now;
            timers.Add(new Timer(_ => Start.phone?.Show("[Notificación] " + title + ": " + message), null,
                due > TimeSpan.Zero ? due : TimeSpan.Zero, Timeout.InfiniteTimeSpan));
            return id;
        }

        // The user opened a notification: the app gets its title, text and data.
        public void ReceiveNotification(string title, string message, string data)
        {
            NotificationReceived?.Invoke(this, new NotificationEventArgs { Title = title, Message = message, Data = data });
        }
    }

    public sealed class Battery : IBattery
    {
        public int RemainingChargePercent => 100;

        public BatteryStatus Status => BatteryStatus.Full;

        public PowerSource PowerSource => PowerSource.Ac;
    }

    public sealed class WalkCoordinates : IWalkCoordinates
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    // The GPS: each new position goes to the app while it tracks (GetMyLocation until StopMyLocation), or once
    // after GetOneTimeLocation.
    public sealed class Gps : IGeolocationService, ILocationHelper
    {
        public static readonly Gps Device = new Gps();

        bool tracking;
        bool once;
        WalkCoordinates at;

        public event EventHandler<IWalkCoordinates> MyLocation;

        public void Move(double latitude, double longitude)
        {
            at = new WalkCoordinates { latitude = latitude, longitude = longitude };
            if (tracking || once)
            {
                once = false;
                MyLocation?.Invoke(this, at);
            }
        }

        public void GetMyLocation()
        {
            tracking = true;
            Tell();
        }

        public void GetOneTimeLocation()
        {
            once = true;
            Tell();
        }

        public void StopMyLocation()
        {
            tracking = false;
        }

        // The mode only sets how often a phone reports; here a position comes each time it is set.
        public void ChangeMode(int iMode = 0)
        {
        }

        // Metres from the device's position to the given point.
        public double GetDistanceTravelled(double lat, double lon)
        {
            return at == null ? 0 : global::Geolocation.GeoCalculator.GetDistance(at.latitude, at.longitude, lat, lon, 1, global::Geolocation.DistanceUnit.Meters);
        }

        public Task<Position> GetLastLocation()
        {
            return Task.FromResult(at == null ? default(Position) : new Position(at.latitude, at.longitude));
        }

        void Tell()
        {
            if (at != null)
            {
                Move(at.latitude, at.longitude);
            }
        }
    }

    // The app's files: under DrameVik/Archivos in the personal folder; the folders asked for are created.
    public sealed class Files : IFileHelperService
    {
        static string Root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal,
            Environment.SpecialFolderOption.DoNotVerify), "DrameVik", "Archivos");

        public string GetLocalFilePath(string filename, string directoryName)
        {
            return Path.Combine(GetLocalDirectoryPath(directoryName), filename);
        }

        public string GetLocalDirectoryPath(string directoryName)
        {
            return GetLocalDirectoryPath(new[] { directoryName });
        }

        public string GetLocalDirectoryPath(string[] directoryName)
        {
            var parts = new List<string> { Root };
            parts.AddRange(directoryName);
            return Directory.CreateDirectory(Path.Combine(parts.ToArray())).FullName;
        }
    }
}
