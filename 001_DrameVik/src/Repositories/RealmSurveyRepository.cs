/*
 * Reads surveys, their questions and answer options from a Realm database into the numbered slots
 * of SurveyDetailModel, and writes a customer's answers back as KSurveyResults rows. All rows
 * saved in one filling share a single EventSurveyId, and the list, limit-check and
 * registered-detail methods group or look up rows by that id. Question n in Sequence order maps by
 * reflection to the properties QuestionId{n}, Question{n}, Type{n}, Answers{n}, AnswerText{n} and
 * SelectedAnswer{n}. Save and update read those slots back, so they rely on the model having first
 * been filled by one of the detail methods. Both writes run in a single transaction and add a sync
 * log entry for the survey.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using DrameVik.Models;
using static DrameVik.Global;
using Realms;
using Xamarin.Forms;

namespace DrameVik.Repositories
{
    public class RealmSurveyRepository : RealmBaseRepository, ISurveyRepository
    {
        #region Select

        /// <summary>
        /// Builds a blank detail model for a new filling: questions are read in Sequence order and
        /// copied into slots 1, 2, 3 and onward, each with its answer options. If a survey has more
        /// questions than the model has numbered properties, GetProperty returns null and the
        /// SetValue call throws.
        /// </summary>
        public SurveyDetailModel GetSurveyDetail(string CustomerId, string SurveyId)
        {
            var SurveyQuestions = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == SurveyId).OrderBy(o => o.Sequence).ToList();
            int iSeed = 0;

            var survey = new SurveyDetailModel();
            survey.SurveyId = SurveyId;

            // numPregunta only counts the passes, while the body indexes by iSeed, which starts at
            // the same value and is incremented at the end of every pass. With three questions,
            // indexes 0, 1 and 2 fill slots 1, 2 and 3.
            for (var numPregunta = iSeed;
            numPregunta <= SurveyQuestions.Count - 1;
            numPregunta++)
            {
                var foundItem = SurveyQuestions[iSeed];

                Type myType = typeof(SurveyDetailModel);
                // Slot names are 1-based, so the question at index 0 goes to QuestionId1,
                // Question1 and Type1.
                myType.GetProperty("QuestionId" + (iSeed + 1).ToString()).SetValue(survey, foundItem.SurveyQuestionId);
                myType.GetProperty("Question" + (iSeed + 1).ToString()).SetValue(survey, foundItem.QuestionText);
                myType.GetProperty("Type" + (iSeed + 1).ToString()).SetValue(survey, foundItem.Type);

                // Options keep their Sequence order, take the answer id as Code and the answer
                // text as Description, and start with Checked at its default.
                List<KSurveyAnswer> SurveyAnswer = _realm.All<KSurveyAnswer>().Where(s => s.SurveyQuestionId == foundItem.SurveyQuestionId).OrderBy(o => o.Sequence).ToList();
                var options = new ObservableCollection<UserCatalogInfoCheck>();

                foreach (KSurveyAnswer option in SurveyAnswer)
                {
                    options.Add(new UserCatalogInfoCheck()
                    {
                        Code = option.SurveyAnswerId,
                        Description = option.Answer
                    });
                }

                myType.GetProperty("Answers" + (iSeed + 1).ToString()).SetValue(survey, options);

                iSeed++;
            }

            return survey;
        }

		/// <summary>
		/// Lists the surveys open today for this customer under the session's sales force, matched
		/// on customer type and on specialty or audience, with filling statistics. A missing
		/// customer or customer-territory record gives a NullReferenceException where cInfo or
		/// customerTerritory is first used.
		/// </summary>
		public List<SurveyModel> GetSurveyList(string CustomerId)
		{
		    // dt is today at midnight, so a survey whose EndDate falls on today is still listed at
		    // any hour of the day.
		    var dt = DateTime.Now.Date;
            var cInfo = _realm.All<KCustomer>().Where(s => s.CustomerId == CustomerId).SingleOrDefault();
			var customerTerritory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == CustomerId && s.TerritoryId == Default.Sesion.TerritoryID).SingleOrDefault();

			var Surveys = new List<SurveyModel>();
			// The query is materialised before Select, so the date strings are converted with
			// ToSafeDateTime2 in memory rather than inside the Realm query.
			var SurveyListA = _realm.All<KSurvey>().Where(q => q.SalesForceId == Default.Sesion.SalesForceId && (q.CustomerType == cInfo.CustomerType)).OrderBy(o => o.Sequence).ToList().Select(s =>
			{
				return new {s = s, StartDate = s.StartDate.ToSafeDateTime2(), EndDate = s.EndDate.ToSafeDateTime2() };
			}).ToList();
			var SurveyList = new List<KSurvey>();


			SurveyList = SurveyListA.Where(s => dt >= s.StartDate && dt <= s.EndDate).Select(s => s.s).ToList();

			string EspecialityCustomer = cInfo.Specialty1;
			string EspecialityTerritory = customerTerritory.PromotionSpecialty;

			// A survey is kept when its Audience matches the territory's promotion specialty, when
			// its Specialty matches the customer's first specialty, or when both are null, which
			// marks it as open to every customer.
			foreach (var item in SurveyList.Where(s=> s.Audience == EspecialityTerritory || s.Specialty ==EspecialityCustomer || (s.Audience==null && s.Specialty == null)).ToList())
			{
				var Question = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == item.SurveyId).Count();

				var survey = new SurveyModel();
				survey.ID = item.SurveyId;
				survey.Description = item.Description;
				survey.Count = Question;
				survey.CustomerId = CustomerId;

				// These rows cover every filling by this customer. Complete, Registered, Available
				// and LastFilledDate are only set when at least one row exists.
				List<KSurveyResults> SurveyRecords = _realm.All<KSurveyResults>().Where(s => s.SurveyId == item.SurveyId && s.CustomerId == CustomerId).ToList();

				if (SurveyRecords.Count > 0)
				{

					// Distinct registration times sorted newest first, so element 0 holds the
					// latest filling's time.
					var lastFilled = SurveyRecords.GroupBy(s => s.RegisterDatetime).Select(g => g.First()).OrderByDescending(o => o.RegisterDatetime).ToList();
					survey.LastFilledDate = lastFilled[0].RegisterDatetime.ToSafeDateTime2();


					// Each filling is one EventSurveyId. Two fillings of a five-question survey
					// give ten rows but Registered = 2.
					var registered = SurveyRecords.GroupBy(s => s.EventSurveyId).Select(g => g.First()).ToList();
					survey.Registered = registered.Count();
					// A null LimitEdition is reported as 0 available.
					survey.Available = item.LimitEdition != null ? item.LimitEdition.Value : 0;
					survey.Complete = true;
				}

                    // Without ForceTimeZone the stored local date strings are used; otherwise
                    // SetDatesUtc derives the dates from the UTC fields.
                    if (!Default.ForceTimeZone)
                    {
					    survey.StartDate = item.StartDate.ToSafeDateTime2();
					    survey.EndDate = item.EndDate.ToSafeDateTime2();
                    }
                    else
                    { SetDatesUtc(item, survey); }

					Surveys.Add(survey);
			}

			return Surveys;

		}

        #endregion

        #region Save

        /// <summary>
        /// Stores one new filling: one result row per question of the survey, counted from the
        /// database, with every row written inside one transaction. Returns true once the commit
        /// has completed.
        /// </summary>
        public bool SaveSurvey(SurveyDetailModel survey, string CustomerId)
        {

            bool bResult = false;

            int iTerritory_Id = Default.Sesion.TerritoryID;
            var iEmployeeId = Default.Sesion.EmployeeID;

            using (var trans = _realm.BeginWrite())
            {
                DateTime today = DateTime.Now;
                var entity = Constants.SYNC_CUSTOMER_SURVEY;
                var myProps = survey.GetType().GetProperties();

                var SurveyQuestions = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == survey.SurveyId).Count();
                var Results = new List<KSurveyResults>();

                // Shared by every row of this filling. GetSurveyList counts fillings by it and
                // GetRegisteredSurveyDetail loads them by it.
                var EventSurveyId = Guid.NewGuid().ToString();

                for (int iSeed = 1; iSeed <= SurveyQuestions; iSeed++)
                {
                    string Answer = "";
                    var Type = myProps.Where(s => s.Name == "Type" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
                    string tipo = Type != null ? Type.ToString() : "";

					var csq = myProps.Where(s => s.Name == "QuestionId" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
					var cSurveyQuestionId = csq != null ? csq.ToString() : "";

					// Answers are stored as text: TEXTO keeps the typed text, and CATALOGO keeps
					// the Description of the selected option.
					switch (tipo)
                    {
						case "TEXTO":

							var textAnswer = myProps.Where(s => s.Name == "AnswerText" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
							Answer = textAnswer != null ? textAnswer.ToString() : "";

							break;

						case "CATALOGO":
							var catAnswer = myProps.Where(s => s.Name == "SelectedAnswer" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
							// The selected value is cast to UserCatalogInfoCheck, which matches
							// what GetRegisteredSurveyDetail puts into SelectedAnswer when it
							// restores a filling.
							Answer = catAnswer != null ? ((UserCatalogInfoCheck)catAnswer).Description : "";
							break;

						// All other types, including OPCION and CHECK, join the descriptions of
						// the checked options, each followed by "|". With "A" and "C" checked the
						// result is "A|C|", and with none checked it is an empty string.
						default:
							var t = typeof(SurveyDetailModel).GetProperty("Answers" + iSeed.ToString());

							var answers = (ObservableCollection<UserCatalogInfoCheck>)t.GetValue(survey);

							StringBuilder sb = new StringBuilder();
							foreach (var item in answers)
							{
								if (item.Checked) { sb.Append(item.Description); sb.Append("|"); }
							}
							Answer = sb.ToString();
							break;
					}

                    var newResult = new KSurveyResults();
                    newResult.SurveyResultsId = Guid.NewGuid().ToString();
                    newResult.SurveyId = survey.SurveyId;
                    newResult.EventSurveyId = EventSurveyId;
                    newResult.SurveyQuestionId = cSurveyQuestionId;
                    newResult.CustomerId = CustomerId;
                    newResult.TerritoryId = iTerritory_Id;
                    newResult.Answer = Answer;
                    // The registration time and both update times are the same moment, and
                    // Uploaded false keeps the row pending for upload.
                    newResult.RegisterDatetime = today.ToTimeOffset();
                    newResult.LastUpdated = today.ToTimeOffset();
                    newResult.ClientLastUpdated = today.ToTimeOffset();
                    newResult.Uploaded = false;

                    // With ForceTimeZone the row also records the device's zone hour and the UTC
                    // registration time.
                    if (Default.ForceTimeZone){
                        var utcNow = DateTime.Now.ToUniversalTime();
                        newResult.TimeZoneHour = Default.LocalZoneHour;
                        newResult.UtcRegisterDatetime = utcNow;
                    }

                    // Each row has a fresh Guid key, so it is added with update false as an
                    // insert.
                    _realm.Add(newResult, false);
                }

                // One sync log entry per save, keyed by survey id, with the customer id stored in
                // RowChanges.
                var entitySyncLog = CreateEntityLog(entity, "", survey.SurveyId);
                entitySyncLog.RowChanges = CustomerId;
                _realm.Add(entitySyncLog, false);

                trans.Commit();
                bResult = true;

            }

            return bResult;
        }

        /// <summary>
        /// When the survey carries a zone hour that differs from the device's, its UTC dates are
        /// converted with that survey offset. Otherwise they are converted from UTC. A null UTC
        /// date leaves the matching model date unchanged.
        /// </summary>
        private void SetDatesUtc(KSurvey surveyInfo, SurveyModel survey)
        {

            if (surveyInfo.TimeZoneHour != null && surveyInfo.TimeZoneHour != Default.LocalZoneHour)
            {
                if (surveyInfo.UtcStartDate != null)
                    survey.StartDate = surveyInfo.UtcStartDate.ToSafeDateTimeCalculatingByOffset(surveyInfo.TimeZoneHour.Value).Value;
                if (surveyInfo.UtcEndDate != null)
                    survey.EndDate = surveyInfo.UtcEndDate.ToSafeDateTimeCalculatingByOffset(surveyInfo.TimeZoneHour.Value).Value;
            }

            else
            {
                if (surveyInfo.UtcStartDate != null)
                    survey.StartDate = surveyInfo.UtcStartDate.ToSafeDateTimeFromUtc().Value;
                if (surveyInfo.UtcEndDate != null)
                    survey.EndDate = surveyInfo.UtcEndDate.ToSafeDateTimeFromUtc().Value;
            }
        }



        #endregion

        #region Validate

        /// <summary>
        /// Checks whether the customer may fill the survey again in the given territory. It counts
        /// the distinct fillings registered in the range from startdate up to, but not including,
        /// enddate. A null or zero LimitEdition means no limit. With LimitEdition 2, one filling
        /// gives true and two give false. First throws when no survey has this id.
        /// </summary>
        public bool SurveyValide(string CustomerId, string SurveyId, int territory_id, DateTime startdate, DateTime enddate)
        {
            var nbveces = _realm.All<KSurvey>().Where(s => s.SurveyId == SurveyId).First().LimitEdition;


            // The rows are materialised before GroupBy, so each filling is counted once however
            // many questions it has.
            int nbvecesTaken = _realm.All<KSurveyResults>().Where(s => s.SurveyId == SurveyId && s.CustomerId == CustomerId && s.TerritoryId == territory_id
                                                              && s.RegisterDatetime >= startdate && s.RegisterDatetime < enddate).ToList().GroupBy(s => s.EventSurveyId).Select(g => g.First()).ToList().Count();

            if (nbveces == null || nbveces == 0)
            {
                return true;
            }
            else
            {
                if (nbveces > nbvecesTaken)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Registered

        /// <summary>
        /// Returns one entry per past filling by the customer, taken from the first result row of
        /// each EventSurveyId.
        /// </summary>
        public List<SurveyModel> GetRegisteredSurveyList(string CustomerId,bool All =false)
		{
		    var distinctSurveys = _realm.All<KSurveyResults>().Where(s => s.CustomerId == CustomerId).ToList().GroupBy(s=> s.EventSurveyId).Select(g => g.First()).ToList();

			var Surveys = new List<SurveyModel>();
			// All surveys are loaded once here and searched in memory for every filling.
			var SurveySource = _realm.All<KSurvey>().ToList();

			foreach (var item in distinctSurveys)
			{

				var Question = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == item.SurveyId).Count();
				var surveyref = SurveySource.Where(s => s.SurveyId == item.SurveyId).SingleOrDefault();

				string strDescription = "";
				// A filling whose survey no longer exists gets an empty description and no start
				// or end dates.
				if (surveyref!=null)
				{
					strDescription = surveyref.Description;
				}

				var survey = new SurveyModel();
				survey.ID = item.SurveyId;
				survey.Description = strDescription;
				survey.Count = Question;
				survey.CustomerId = CustomerId;
				survey.EventSurveyId = item.EventSurveyId;

				survey.LastFilledDate = item.RegisterDatetime.ToSafeDateTime2();
				survey.Complete = true;

                if (surveyref != null && !Default.ForceTimeZone)
                {
                    survey.StartDate = surveyref.StartDate.ToSafeDateTime2();
                    survey.EndDate = surveyref.EndDate.ToSafeDateTime2();
                }
                else if (surveyref != null)
                { SetDatesUtc(surveyref, survey); }


                Surveys.Add(survey);
			}

			return Surveys;
		}


        /// <summary>
        /// Rebuilds a saved filling: question slots and options are filled as in GetSurveyDetail,
        /// then each slot's stored answer is decoded back into the model. ID carries the
        /// EventSurveyId so that UpdateSurveyResult can be called with it.
        /// </summary>
        public SurveyDetailModel GetRegisteredSurveyDetail(string SurveyId, string EventSurveyId)
		{
			var SurveyQuestions = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == SurveyId).OrderBy(o => o.Sequence).ToList();
            int iSeed = 0;

			var Results = _realm.All<KSurveyResults>().Where(s => s.EventSurveyId == EventSurveyId).ToList();

			var survey = new SurveyDetailModel();
			survey.SurveyId = SurveyId;
				survey.ID = EventSurveyId;

			var myProps = survey.GetType().GetProperties();

			for (var numPregunta = iSeed;
				numPregunta <= SurveyQuestions.Count - 1;
				numPregunta++)
			{
				var foundItem = SurveyQuestions[iSeed];

				Type myType = typeof(SurveyDetailModel);
				myType.GetProperty("QuestionId" + (iSeed + 1).ToString()).SetValue(survey, foundItem.SurveyQuestionId);
				myType.GetProperty("Question" + (iSeed + 1).ToString()).SetValue(survey, foundItem.QuestionText);
				myType.GetProperty("Type" + (iSeed + 1).ToString()).SetValue(survey, foundItem.Type);

                List<KSurveyAnswer> SurveyAnswer = _realm.All<KSurveyAnswer>().Where(s => s.SurveyQuestionId == foundItem.SurveyQuestionId).OrderBy(o => o.Sequence).ToList();
				var options = new ObservableCollection<UserCatalogInfoCheck>();

				foreach (KSurveyAnswer option in SurveyAnswer)
				{
					options.Add(new UserCatalogInfoCheck()
					{
						Code = option.SurveyAnswerId,
						Description = option.Answer
					});
				}

				myType.GetProperty("Answers" + (iSeed + 1).ToString()).SetValue(survey, options);



				// Expects at most one result row per question in this filling. A question added
				// after the filling was saved has none, and reads as an empty answer.
				var result = Results.Where(s => s.SurveyQuestionId == foundItem.SurveyQuestionId).SingleOrDefault();


				string sAnswer = result?.Answer ?? string.Empty;

				// Decoding reverses how SaveSurvey and UpdateSurveyResult encode each type.
				switch (foundItem.Type)
				{
					case "TEXTO":
						myProps.Where(s => s.Name == "AnswerText" + (iSeed + 1).ToString()).SingleOrDefault().SetValue(survey, sAnswer);
						break;
					case "CATALOGO":
						var myProp = myProps.Where(s => s.Name == "SelectedAnswer" + (iSeed + 1).ToString()).SingleOrDefault();
						UserCatalogInfo MyValue = new UserCatalogInfo();

						// The option whose Description equals the stored text becomes the
						// selection, and with no match SelectedAnswer is set to null.
						MyValue = options.Where(s => s.Description == sAnswer).SingleOrDefault();
						myProp.SetValue(survey, MyValue);

						break;
					case "OPCION":
						UserCatalogInfoCheck MyValue2 = new UserCatalogInfoCheck();
						var myProp2 = myProps.Where(s => s.Name == "SelectedAnswer" + (iSeed + 1).ToString()).SingleOrDefault();

						// OPCION was stored through the joined-descriptions path as "X|", so the
						// trailing separator is removed before matching "X".
						sAnswer = sAnswer.TrimEnd('|');
						MyValue2 = options.Where(s => s.Description == sAnswer).SingleOrDefault();

						if (MyValue2 != null) MyValue2.Checked = true;
						myProp2.SetValue(survey, MyValue2);
						break;
					case "CHECK":						
						// "A|C|" splits into "A", "C" and an empty piece, and only pieces that
						// equal an option's Description check that option.
						var array = sAnswer.Split('|');

						foreach (var item in array)
						{
							var option = options.Where(s => s.Description == item).SingleOrDefault();
							if (option != null) option.Checked = true;
						}

						break;
					// Any other type is shown as plain text.
					default:
						myProps.Where(s => s.Name == "AnswerText" + (iSeed + 1).ToString()).SingleOrDefault().SetValue(survey, sAnswer);
						break;
				}


				iSeed++;
			}

			return survey;
		}

		/// <summary>
		/// Rewrites a saved filling in place: for each question slot the row with the same question
		/// id and EventSurveyId is updated, or created when none exists. Returns true after the
		/// commit.
		/// </summary>
		public bool UpdateSurveyResult(string EventSurveyId, string CustomerId, SurveyDetailModel survey)
		{
			bool bResult = false;

			int iTerritory_Id = Default.Sesion.TerritoryID;
			var iEmployeeId = Default.Sesion.EmployeeID;


            using (var trans = _realm.BeginWrite())
            {
                DateTime today = DateTime.Now;
                var entity = Constants.SYNC_CUSTOMER_SURVEY;
                var myProps = survey.GetType().GetProperties();


                var SurveyQuestions = _realm.All<KSurveyQuestion>().Where(s => s.SurveyId == survey.SurveyId).Count();
                var Results = new List<KSurveyResults>();

                for (int iSeed = 1; iSeed <= SurveyQuestions; iSeed++)
                {
                    string Answer = "";
                    var Type = myProps.Where(s => s.Name == "Type" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
                    string tipo = Type != null ? Type.ToString() : "";

                    var csq = myProps.Where(s => s.Name == "QuestionId" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
                    var QuestionId = "";
                    QuestionId = csq != null ? csq.ToString() : "";

                    switch (tipo)
                    {
                        case "TEXTO":

                            var textAnswer = myProps.Where(s => s.Name == "AnswerText" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
                            Answer = textAnswer != null ? textAnswer.ToString() : "";

                            break;

                        case "CATALOGO":
                            var catAnswer = myProps.Where(s => s.Name == "SelectedAnswer" + iSeed.ToString()).SingleOrDefault().GetValue(survey);
                            Answer = catAnswer != null ? ((UserCatalogInfoCheck)catAnswer).Description : "";
                            break;

                        default:
                            var t = typeof(SurveyDetailModel).GetProperty("Answers" + iSeed.ToString());
                            var answers = (ObservableCollection<UserCatalogInfoCheck>)t.GetValue(survey);
                            StringBuilder sb = new StringBuilder();
                            foreach (var item in answers)
                            {
                                if (item.Checked) { sb.Append(item.Description); sb.Append("|"); }
                            }
                            Answer = sb.ToString();
                            break;
                    }

                    // SingleOrDefault throws if this filling holds more than one row for the same
                    // question.
                    var result = _realm.All<KSurveyResults>().Where(s => s.SurveyQuestionId == QuestionId && s.EventSurveyId == EventSurveyId).SingleOrDefault();
                    var noupdate = true;

                    if (result == null)
                    {
                        result = new KSurveyResults();
                        result.SurveyResultsId = Guid.NewGuid().ToString();
                        result.SurveyId = survey.SurveyId;
                        result.EventSurveyId = EventSurveyId;
                        result.SurveyQuestionId = QuestionId;
                        result.CustomerId = CustomerId;

                        noupdate = false;
                    }

                    result.TerritoryId = iTerritory_Id;
                    result.Answer = Answer;
                    // The registration time is reset to now, so after an edit the filling's
                    // LastFilledDate moves, and SurveyValide counts it by the new date.
                    result.RegisterDatetime = today.ToTimeOffset();
                    result.LastUpdated = today.ToTimeOffset();
                    result.ClientLastUpdated = today.ToTimeOffset();
                    result.Uploaded = false;

                    if (Default.ForceTimeZone)
                    {
                        var utcNow = DateTime.Now.ToUniversalTime();
                        result.TimeZoneHour = Default.LocalZoneHour;
                        result.UtcRegisterDatetime = utcNow;
                    }

                    // noupdate is true for an existing row, so Add is called with update true; a
                    // newly created row is added with update false.
                    _realm.Add(result,noupdate);
                }

                // As in SaveSurvey, one sync log entry per update records the survey id and the
                // customer id.
                var entitySyncLog = CreateEntityLog(entity, "", survey.SurveyId);
                entitySyncLog.RowChanges = CustomerId;
                _realm.Add(entitySyncLog, false);

                trans.Commit();
                bResult = true;

            }
            return bResult;
		}

        #endregion


    }
}
