// The phone's platform for Xamarin.Forms, headless: one main (UI) thread, timers, named sizes, the app's
// storage, the device description and the system resources. Nothing is drawn; animations finish at once.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DrameVik.Host
{
    // The main thread: runs posted work in order. It counts what is queued and the async void methods running
    // (handlers and commands), so the host knows when the app has nothing left to do.
    public sealed class UiThread : SynchronizationContext
    {
        /// <summary>
        /// Each queued action is run in the order it was added, one at a time, by the single thread
        /// started below.
        /// </summary>
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        /// <summary>
        /// Counts actions posted but not yet finished, plus async operations started on this
        /// context and not yet completed; Idle is true only when it is zero.
        /// </summary>
        int busy;

        public UiThread(Action<Exception> failed)
        {
            thread = new Thread(() =>
            {
                // Installing this context on the thread makes awaits that begin here resume
                // through Post. It also makes async void methods report their start and end to
                // OperationStarted and OperationCompleted.
                SetSynchronizationContext(this);
                // GetConsumingEnumerable blocks until the next action arrives, so the thread waits
                // instead of spinning when there is no work.
                foreach (Action work in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        // An exception is handed to the callback rather than ending the loop, so
                        // the actions queued after it still run.
                        failed(e);
                    }
                    finally
                    {
                        // This decrement pairs with the increment in Post. Because it sits in
                        // finally, an action that throws still counts as finished.
                        Interlocked.Decrement(ref busy);
                    }
                }
            });
            // As a background thread it does not keep the process alive once Main returns.
            thread.IsBackground = true;
            thread.Name = "UI";
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public bool Idle => Volatile.Read(ref busy) == 0;

        public override void Post(SendOrPostCallback d, object state)
        {
            // The count is raised before the action is queued, so Idle cannot read zero while the
            // action is waiting to run.
            Interlocked.Increment(ref busy);
            queue.Add(() => d(state));
        }

        // Runs the work on the main thread and waits for it (inline when already there).
        public override void Send(SendOrPostCallback d, object state)
        {
            // Already on the main thread, posting and then waiting would block the thread on work
            // only it can run, so the callback runs inline.
            if (IsCurrent)
            {
                d(state);
                return;
            }
            // The outcome crosses back to the calling thread through the task. GetResult rethrows
            // the callback's own exception, so the caller sees it unwrapped.
            var done = new TaskCompletionSource<bool>();
            Post(s =>
            {
                try
                {
                    d(s);
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }, state);
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// An async void method calls this on its captured context when it starts, so the app stays
        /// busy while such a handler is awaiting.
        /// </summary>
        public override void OperationStarted()
        {
            Interlocked.Increment(ref busy);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref busy);
        }

        /// <summary>
        /// Returning the same instance keeps every copy on one queue and one busy count.
        /// </summary>
        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public sealed class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;

        public PlatformServices(UiThread ui)
        {
            this.ui = ui;
        }

        public Action Quit { get; set; }

        public bool IsInvokeRequired => !ui.IsCurrent;

        /// <summary>
        /// Device.RuntimePlatform reports Android, so the app's platform checks take their Android
        /// branch.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            ui.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new InstantTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            // The input's UTF-8 bytes are hashed with MD5 and written as 32 lowercase hex
            // characters.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        // Android's sizes in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                // Any other named size falls back to 14, the same as Small.
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new AppStore();
        }

        public void OpenUriAction(Uri uri)
        {
            Xamarin.Essentials.Launcher.Opened(uri);
        }

        // Device.StartTimer: the callback runs on the main thread, again each interval while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // The variable is declared before it is assigned so the callback can dispose the very
            // timer that runs it. Each tick is raised on a pool thread and only posts the
            // callback, so the callback itself runs on the main thread.
            Timer timer = null;
            timer = new Timer(_ => ui.Post(s =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }, null), null, interval, interval);
        }

        public void QuitApplication()
        {
            Quit?.Invoke();
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Width is the constraint, capped at the 360-unit screen width; an unbounded
            // constraint gives 360. Height is always 40.
            return new SizeRequest(new Size(Math.Min(widthConstraint, 360), 40));
        }
    }

    // The app's own storage (Forms keeps its image cache there): a folder under the personal folder.
    public sealed class AppStore : IIsolatedStorageFile
    {
        /// <summary>
        /// Every storage path is taken relative to DrameVik/Almacen in the personal folder.
        /// </summary>
        static string Full(string path)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify),
                "DrameVik", "Almacen", path);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            // The UTC write time becomes an offset of zero.
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            // Without an explicit share mode, others may still read the file while it is open.
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            // The parent folder is created first, so opening a new file inside a subfolder that
            // does not exist yet still works.
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    // Animations are off, as on a phone with animations disabled: each one jumps to its end, so an awaited
    // FadeTo or TranslateTo returns at once.
    public sealed class InstantTicker : Ticker
    {
        /// <summary>
        /// With SystemEnabled false, the empty timer methods below are never needed to drive
        /// frames.
        /// </summary>
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    // A phone of 1080x1920 pixels at density 3.
    public sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        /// <summary>
        /// 1080 / 3 = 360 and 1920 / 3 = 640: the pixel size divided by ScalingFactor.
        /// </summary>
        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    public sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // An empty dictionary, so lookups of system resources find nothing.
            return new ResourceDictionary();
        }
    }
}
