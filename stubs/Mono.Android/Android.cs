// Stands in for the Android classes the bindings pass around (Context, Activity, Intent, PendingIntent, Location, Parcel,
// Looper, Parcelable): plain managed peers of Java objects, with broadcasts delivered to the receivers registered here.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using StandIn;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public class Context : Java.Lang.Object
    {
        internal static readonly List<(BroadcastReceiver Receiver, string Action, Context Context)> Receivers = new List<(BroadcastReceiver, string, Context)>();

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// This stub always returns null and matches only the filter's one action. On Android, the
        /// call returns a matching sticky broadcast when one exists.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
                Receivers.Add((receiver, filter.Action, this));
            return null;
        }
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object
    {
        public Intent(string action) : base(JNIEnv.NewLocalRef(JavaVM.New("android/content/Intent", "(Ljava/lang/String;)V", action)), JniHandleOwnership.TransferLocalRef)
        {
        }

        protected Intent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public string Action => (string) Java["action"];
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        internal string Action { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.App
{
    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : Context
    {
        public Activity() : base(JNIEnv.NewLocalRef(JavaVM.New("android/app/Activity")), JniHandleOwnership.TransferLocalRef)
        {
        }

        protected Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
    }

    // Equal requests (same request code and action) give back the same pending intent, as on Android.
    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly List<JavaObject> made = new List<JavaObject>();

        internal PendingIntent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// The flags are ignored here. Under UpdateCurrent, Android would copy the new intent's
        /// extras into an existing pending intent, but this stub keeps the first intent unchanged.
        /// Android also compares more than the request code and action when it looks for an equal
        /// request.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            JavaObject pending;
            lock (made)
            {
                pending = made.FirstOrDefault(p => (int) p["requestCode"] == requestCode && (string) ((JavaObject) p["intent"])["action"] == intent.Action);
                if (pending == null)
                    made.Add(pending = JavaVM.Make("android/app/PendingIntent", "requestCode", requestCode, "intent", intent.Java, "context", context.Java));
            }
            return GetObject<PendingIntent>(JNIEnv.NewLocalRef(pending), JniHandleOwnership.TransferLocalRef);
        }

        // Sends a copy of the pending intent's intent, with one more extra, to the receivers of its action.
        internal static void Send(JavaObject pending, string extra, object value)
        {
            var template = (JavaObject) pending["intent"];
            var intent = JavaVM.Make("android/content/Intent");
            foreach (var field in template.Fields)
                intent[field.Key] = field.Value;
            intent[extra] = value;
            List<(BroadcastReceiver Receiver, string Action, Context Context)> receivers;
            lock (Context.Receivers)
                receivers = Context.Receivers.Where(r => r.Action == (string) intent["action"]).ToList();
            foreach (var r in receivers)
                r.Receiver.OnReceive(r.Context, GetObject<Intent>(JNIEnv.NewLocalRef(intent), JniHandleOwnership.TransferLocalRef));
        }
    }
}

namespace Android.Locations
{
    [Register("android/location/Location", DoNotGenerateAcw = true)]
    public class Location : Java.Lang.Object
    {
        public Location(string provider) : base(JNIEnv.NewLocalRef(JavaVM.New("android/location/Location", "(Ljava/lang/String;)V", provider)), JniHandleOwnership.TransferLocalRef)
        {
        }

        protected Location(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public string Provider => (string) Java["provider"];

        public double Latitude
        {
            get { return (double) Java["latitude"]; }
            set { Java["latitude"] = value; }
        }

        public double Longitude
        {
            get { return (double) Java["longitude"]; }
            set { Java["longitude"] = value; }
        }
    }
}

namespace Android.OS
{
    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }

    [Register("android/os/Parcelable")]
    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    [Register("android/os/Parcelable$Creator")]
    public interface IParcelableCreator : IJavaObject
    {
    }

    internal sealed class IParcelableCreatorInvoker : Java.Lang.Object, IParcelableCreator
    {
        public IParcelableCreatorInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    [Register("android/os/Parcel", DoNotGenerateAcw = true)]
    public sealed class Parcel : Java.Lang.Object
    {
        internal Parcel(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    [Register("android/os/Looper", DoNotGenerateAcw = true)]
    public sealed class Looper : Java.Lang.Object
    {
        internal Looper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}

namespace StandIn
{
    static class AndroidClasses
    {
        internal static void Define()
        {
            JavaVM.Define("android/content/Context", "java/lang/Object");
            JavaVM.Define("android/app/Activity", "android/content/Context");
            JavaVM.Define("android/app/PendingIntent", "java/lang/Object");
            JavaVM.Define("android/os/Parcel", "java/lang/Object");
            JavaVM.Define("android/os/Parcelable$Creator", "java/lang/Object");
            JavaVM.Define("java/util/Comparator", "java/lang/Object");
            JavaVM.Define("android/content/Intent", "java/lang/Object").Members["<init>.(Ljava/lang/String;)V"] = (o, a) => o["action"] = a[0];
            JavaVM.Define("android/location/Location", "java/lang/Object").Members["<init>.(Ljava/lang/String;)V"] = (o, a) =>
            {
                o["provider"] = a[0];
                o["latitude"] = 0.0;
                return o["longitude"] = 0.0;
            };
        }

        // The Parcelable members of an SDK class: its fields are written to the parcel and read back by the (Parcel) constructor.
        internal static void Parcelable(JavaClass c)
        {
            var creator = JavaVM.Make("android/os/Parcelable$Creator", "class", c.Name);
            c.Members["CREATOR.Landroid/os/Parcelable$Creator;"] = (o, a) => creator;
            c.Members["describeContents.()I"] = (o, a) => 0;
            c.Members["writeToParcel.(Landroid/os/Parcel;I)V"] = (o, a) => ((JavaObject) a[0])["data"] = new Dictionary<string, object>(o.Fields);
            c.Members["<init>.(Landroid/os/Parcel;)V"] = (o, a) =>
            {
                foreach (var field in (Dictionary<string, object>) ((JavaObject) a[0])["data"])
                    o[field.Key] = field.Value;
                return null;
            };
        }
    }
}
