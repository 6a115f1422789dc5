/*
 * Declares an empty class, so an instance carries no data at all.
 */
namespace DrameVik.Models
{
    public class SurveyResultModel
    {
    }
}
