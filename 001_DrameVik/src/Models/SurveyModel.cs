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
    }
}
