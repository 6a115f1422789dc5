/*
 * Pairs an array of survey results with one sync log entry.
 */
using DrameVik.Services;
using DrameVik.Services.Enum;
using Ninject;
using Realms;

namespace DrameVik.Models
{
    public class SurveyEntry
    {
        public KSurveyResults[] SurveyResultsInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
