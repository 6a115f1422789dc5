// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes: what the
// app starts and tracks is recorded in AppCenter.Log and printed to standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static List<string> Log { get; } = new List<string>();

        /// <summary>
        /// The app secret is ignored and nothing is sent to App Center. Only the names of the
        /// service types are written to the log.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Record("AppCenter: " + string.Join(", ", services.Select(s => s.Name)));
        }

        internal static void Record(string line)
        {
            lock (Log)
            {
                Log.Add(line);
            }
            Console.Error.WriteLine(line);
        }

        internal static string Format(IDictionary<string, string> properties)
        {
            return properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Record("Evento: " + name + AppCenter.Format(properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Record("Error: " + exception + AppCenter.Format(properties));
        }
    }
}
