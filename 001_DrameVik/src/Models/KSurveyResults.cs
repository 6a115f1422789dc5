/*
 * Defines a Realm-stored record for one answer to a survey question, keyed by SurveyResultsId and
 * linked by string ids to a survey, a question and a customer, with local and UTC registration
 * times and sync-state fields.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class KSurveyResults : RealmObject
    {
        /// <summary>
        /// As the primary key it must be unique among stored results.
        /// </summary>
        [PrimaryKey]
        [Realms.Preserve]
        public string SurveyResultsId { get; set; }

        /// <summary>
        /// Represents the unique identifier for survey
        /// </summary>
        [Realms.Preserve]
        public string SurveyId { get; set; }

        /// <summary>
        /// Represents the unique identifier for survey-question
        /// Refers to KSurveyQuestion.SurveyQuestionId
        /// </summary>
        [Realms.Preserve]
        public string SurveyQuestionId { get; set; }

        [Realms.Preserve]
        public string CustomerId { get; set; }

        [Realms.Preserve]
        public int? TerritoryId { get; set; }

        /// <summary>
        /// The answer is kept as a string whatever the question's Type.
        /// </summary>
        [Realms.Preserve]
        public string Answer { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? RegisterDatetime { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Realms.Preserve]
        public string RowChanges { get; set; }

        /// <summary>
        /// A nullable bool, so it has three states: true, false and unset.
        /// </summary>
        [Realms.Preserve]
        public bool? Uploaded { get; set; }

        [Realms.Preserve]
        public string EventSurveyId { get; set; }

        /// <summary>
        /// A whole-hour offset stored as an int, so it cannot hold offsets with a minute part.
        /// </summary>
        [Realms.Preserve]
        public int? TimeZoneHour { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? UtcRegisterDatetime { get; set; }
    }
}
