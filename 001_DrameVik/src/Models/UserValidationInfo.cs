/*
 * Holds a user's validation result: an enable flag, a message, the territory and timestamps of
 * several session events.
 */
using System;

namespace DrameVik.Models
{
    public class UserValidationInfo
    {
        public bool Enable { get; set; }
        public string Message { get; set; }
        public int Territory { get; set; }
        /// <summary>
        /// Each date is nullable DateTimeOffset, so any of them may be absent, and present ones
        /// keep their offset.
        /// </summary>
        public DateTimeOffset? LoginDate { get; set; }
        public DateTimeOffset? LastCheckInOnServerDate { get; set; }
        public DateTimeOffset? LastOnSleepDate { get; set; }
        public DateTimeOffset? LastOnResumeDate { get; set; }
        public DateTimeOffset? LastSyncStatisticsDate { get; set; }
    }
}
