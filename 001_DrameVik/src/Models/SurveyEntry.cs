using DrameVik.Modules.Extensions;
using DrameVik.Old;
using DrameVik.Services;
using DrameVik.Services.Business;
using DrameVik.Services.Enum;
using DrameVik.Services.Interface;
using DrameVik.Services.Models;
using Ninject;
using Realms;

namespace DrameVik.Models
{
    /// <summary>
    /// SurveyResultsInfo is an array and stays null until set, as does SyncLogEntry.
    /// </summary>
    public class SurveyEntry
    {
        public KSurveyResults[] SurveyResultsInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
}
