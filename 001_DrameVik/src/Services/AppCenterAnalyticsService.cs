/*
 * Sends app telemetry to App Center as it is given: event names with optional string properties go
 * to Analytics, and caught exceptions with optional properties go to Crashes. Each method makes
 * exactly one call, with no filtering, buffering or retry here.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace DrameVik.Services
{
    /// <summary>
    /// IAnalyticsService over App Center: events go to Analytics, errors to Crashes.
    /// </summary>
    public class AppCenterAnalyticsService : IAnalyticsService
    {
        public void TrackEvent(string eventKey)
        {
            Analytics.TrackEvent(eventKey);
        }

        public void TrackEvent(string eventKey, IDictionary<string, string> data)
        {
            Analytics.TrackEvent(eventKey, data);
        }

        public void TrackError(Exception exception)
        {
            Crashes.TrackError(exception);
        }

        public void TrackError(Exception exception, IDictionary<string, string> data)
        {
            Crashes.TrackError(exception, data);
        }
    }
}
