/*
 * One survey question for a virtual call. Its Options come as a single string rather than a list.
 */
namespace DrameVik.Models
{
    public class VirtualCallSurveyModel
    {
        public string ID { get; set; }
        public string Question { get; set; }
        public string QuestionType { get; set; }
        public string Options { get; set; }
        public int Sequence { get; set; }
    }


}
