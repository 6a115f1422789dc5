/*
 * Realm record of a survey question keyed by SurveyVirtualCallId and ordered by Sequence, with its
 * type, an Options string, a specialty and an optional CycleId.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSurveyVirtualCall : RealmObject
    {
        [PrimaryKey]
        public string SurveyVirtualCallId { get; set; }

        public int? CycleId { get; set; }
        public string Options { get; set; }
        public string PromotionSpecialty { get; set; }
        public string Question { get; set; }
        public string QuestionType { get; set; }
        public int Sequence { get; set; }
    }
}
