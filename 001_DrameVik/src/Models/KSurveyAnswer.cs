/*
 * Defines a Realm-persisted answer record keyed by SurveyAnswerId, with Preserve keeping its
 * members from being linker-stripped.
 */
using System;
using Realms;
namespace DrameVik.Models
{
    [Preserve(AllMembers = true)]
    public class KSurveyAnswer : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public string SurveyAnswerId { get; set; }

        /// <summary>
        /// The question is referenced by a plain string, not a Realm relationship, so no link is
        /// checked.
        /// </summary>
        [Preserve]
        public string SurveyQuestionId { get; set; }

        [Preserve]
        public string Answer { get; set; }

        [Preserve]
        public int? Sequence { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Preserve]
        public string RowChanges { get; set; }
    }
}
