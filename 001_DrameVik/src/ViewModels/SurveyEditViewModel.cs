/*
 * Loads a survey's detail and saves it. Init picks the source by EventSurveyId: the customer's
 * blank survey when it is empty, the registered filling otherwise. SaveCommand uses the same test
 * to either save a new filling or update the existing one. After a save the page goes back and,
 * when the view model below is a SurveyListViewModel, reloads it.
 */
using System;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Fills a survey for a customer, or shows and updates a filling already registered (one
    /// whose EventSurveyId is set). The page builds the questions when IsLoaded turns true.
    /// </summary>
    public class SurveyEditViewModel : BaseViewModel<SurveyModel>
    {
        private readonly ISurveyRepository _surveyRepository;
        private SurveyModel _survey;
        /// <summary>
        /// Nullable, so before Init it is neither true nor false.
        /// </summary>
        private bool? _isLoaded;
        private bool _enableSave;
        private Command _CloseCommand;
        private Command _SaveCommand;

        public SurveyDetailModel EntryDetail { get; private set; }

        public bool? IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                OnPropertyChanged();
            }
        }

        public bool EnableSave
        {
            get => _enableSave;
            set
            {
                _enableSave = value;
                OnPropertyChanged();
            }
        }

        public SurveyEditViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISurveyRepository surveyRepository)
            : base(navService, analyticsService)
        {
            _surveyRepository = surveyRepository;
        }

        public override async Task Init(SurveyModel survey)
        {
            _survey = survey;
            if (string.IsNullOrEmpty(survey.EventSurveyId))
            {
                EntryDetail = _surveyRepository.GetSurveyDetail(survey.CustomerId, survey.ID);
            }
            else
            {
                EntryDetail = _surveyRepository.GetRegisteredSurveyDetail(survey.ID, survey.EventSurveyId);
            }
            // EntryDetail's private setter sends no change notice, so it is raised here.
            OnPropertyChanged(nameof(EntryDetail));
            EnableSave = true;
            IsLoaded = true;
        }

        public Command SaveCommand => _SaveCommand
            ?? (_SaveCommand = new Command(async () =>
            {
                // Blocks double taps and any save before Init has enabled it.
                if (IsBusy || !EnableSave) return;
                IsBusy = true;
                try
                {
                    if (string.IsNullOrEmpty(_survey.EventSurveyId))
                    {
                        _surveyRepository.SaveSurvey(EntryDetail, _survey.CustomerId);
                    }
                    else
                    {
                        _surveyRepository.UpdateSurveyResult(_survey.EventSurveyId, _survey.CustomerId, EntryDetail);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the page stays open with its answers, and IsBusy is reset so the
                    // user can retry.
                    AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de encuesta"));
                    await Dialogs.AlertAsync("Incidencia:" + ex.Message);
                    IsBusy = false;
                    return;
                }
                IsBusy = false;
                await Dialogs.AlertAsync("Encuesta guardada", "Aviso");
                // Taken before GoBack; LoadData runs only when it is a SurveyListViewModel, so
                // returning to SurveyRegisteredListViewModel, a sibling subclass, does not reload
                // it here.
                var last = NavService.GetLastViewModel();
                await NavService.GoBack();
                (last as SurveyListViewModel)?.LoadData();
            }));

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
