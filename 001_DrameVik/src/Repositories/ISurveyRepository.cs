using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface ISurveyRepository
    {
        SurveyDetailModel GetSurveyDetail(string CustomerId, string SurveyId);
        List<SurveyModel> GetSurveyList(string CustomerId);
        /// <summary>
        /// The customer is passed separately from the survey model.
        /// </summary>
        bool SaveSurvey(SurveyDetailModel survey,string CustomerId);
        /// <summary>
        /// Checks a survey against a customer, a territory and a start and end date together.
        /// </summary>
        bool SurveyValide(string CustomerId, string SurveyId,int territory_id, System.DateTime startdate,System.DateTime enddate);

        /// <summary>
        /// surveys.
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="All"></param>
        /// <returns></returns>
        List<SurveyModel> GetRegisteredSurveyList(string CustomerId, bool All = false);

        /// <summary>
        /// surveys
        /// </summary>
        /// <param name="SurveyId"></param>
        /// <param name="EventSurveyId"></param>
        /// <returns></returns>
        SurveyDetailModel GetRegisteredSurveyDetail(string SurveyId, string EventSurveyId);

        /// <summary>
        /// Acción que permite actualizar el resultado de la encuesta (las que ya estan agendadass).
        /// </summary>
        /// <param name="EventSurveyId"></param>
        /// <param name="CustomerId"></param>
        /// <param name="survey"></param>
        /// <returns></returns>
        bool UpdateSurveyResult(string EventSurveyId,string CustomerId, SurveyDetailModel survey);
    }
}
