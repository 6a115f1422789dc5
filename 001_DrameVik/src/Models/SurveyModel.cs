/*
 * One survey a customer can fill, with its validity window, the number of fillings allowed and
 * registered, and the last filling date. The computed properties turn these values into the
 * Spanish texts of the survey lists, formatting dates with Global.Default.DateFormat and using a
 * placeholder when a value is missing. For example, Complete true, Available 3 and Registered 2
 * give "Registradas: 2 de 3".
 */
using System;

namespace DrameVik.Models
{
    public class SurveyModel
    {
        public string ID { get; set; }
        public string EventSurveyId { get; set; }
        public string CustomerId { get; set; }
        public string Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? LastFilledDate { get; set; }
        public int Available { get; set; }
        public int Registered { get; set; }
        public bool Complete { get; set; }
        public int Count { get; set; }

        // Texts of the survey lists.
        public string DurationDescription => StartDate.HasValue && EndDate.HasValue
            ? string.Format("Vigencia: {0} - {1}", StartDate.Value.ToString(Global.Default.DateFormat), EndDate.Value.ToString(Global.Default.DateFormat))
            : "---";

        /// <summary>
        /// Available holds the limit of fillings; 0 means no limit.
        /// </summary>
        public string CompleteDescription => !Complete ? "Sin registrar"
            : Available > 0 ? string.Format("Registradas: {0} de {1}", Registered, Available)
            : string.Format("Registradas: {0}", Registered);

        /// <summary>
        /// With no date this gives an empty string, unlike the "---" of DurationDescription.
        /// </summary>
        public string LastFilledDateDescription => LastFilledDate.HasValue ? "Último registro: " + LastFilledDate.Value.ToString(Global.Default.DateFormat) : "";
    }
}
