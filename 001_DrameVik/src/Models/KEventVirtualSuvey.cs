/*
 * Declares a Realm-stored record pairing an event id with a survey id and a string answer.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KEventVirtualSuvey : RealmObject
    {
        [PrimaryKey]
        public string EventVirtualSuveyId { get; set; }

        public string EventId { get; set; }

        public string SurveyVirtualCallId { get; set; }

        public string Answer { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string Row { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null rather than false.
        /// </summary>
        public bool? Uploaded { get; set; }
    }
}
