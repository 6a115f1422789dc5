/*
 * Declares event and error tracking. Each method has an overload that attaches a string-to-string
 * dictionary of extra data.
 */
using System;
using System.Collections.Generic;

namespace DrameVik.Services
{
    public interface IAnalyticsService
    {
        void TrackEvent(string eventKey);
        void TrackEvent(string eventKey, IDictionary<string, string> data);
        void TrackError(Exception exception);
        void TrackError(Exception exception, IDictionary<string, string> data);
    }
}
