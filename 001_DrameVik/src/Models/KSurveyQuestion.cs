/*
 * Defines a Realm-stored record for one survey question, keyed by SurveyQuestionId and grouped
 * under a survey through SurveyId, with nullable ordering and timestamp fields.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class KSurveyQuestion : RealmObject
    {
        /// <summary>
        /// Represents the unique identifier for survey question
        /// </summary>
        [PrimaryKey]
        [Realms.Preserve]
        public string SurveyQuestionId { get; set; }

        /// <summary>
        /// Represents the unique identifier for survey
        /// </summary>
        [Realms.Preserve]
        public string SurveyId { get; set; }

        [Realms.Preserve]
        public string Type { get; set; }

        [Realms.Preserve]
        public string QuestionText { get; set; }

        /// <summary>
        /// Nullable, so a question may have no position; any code ordering questions by Sequence
        /// must handle null.
        /// </summary>
        [Realms.Preserve]
        public int? Sequence { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }

        /// <summary>
        /// Deleted holds a timestamp rather than a flag; a null value records no deletion time.
        /// </summary>
        [Realms.Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Realms.Preserve]
        public string RowChanges { get; set; }

    }
}
