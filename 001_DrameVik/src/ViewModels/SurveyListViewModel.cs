/*
 * The survey lists of one customer share SurveyListBaseViewModel. Init stores the customer and
 * calls LoadData, which refills Items through the subclass's Read. SurveyListViewModel reads the
 * surveys in force. On a tap it asks the repository whether the customer may still fill that
 * survey within its period, and only then opens SurveyEditViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// A customer's survey list: Items holds what Read gives each time LoadData runs.
    /// </summary>
    public abstract class SurveyListBaseViewModel : BaseViewModel<CustomerModel>
    {
        protected readonly ISurveyRepository _surveyRepository;
        protected CustomerModel _customer;
        private Command _CloseCommand;

        public ObservableCollection<SurveyModel> Items { get; private set; }

        protected SurveyListBaseViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISurveyRepository surveyRepository)
            : base(navService, analyticsService)
        {
            _surveyRepository = surveyRepository;
            Items = new ObservableCollection<SurveyModel>();
        }

        protected abstract List<SurveyModel> Read();

        public override async Task Init(CustomerModel customer)
        {
            _customer = customer;
            LoadData();
            // A global flag, reset once the list has loaded.
            Global.Default.isbusyAction = false;
        }

        public void LoadData()
        {
            // Without a customer, as before Init, nothing is read and Items keeps its contents.
            if (_customer != null) LoadItems(Items, Read);
        }

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }

    /// <summary>
    /// The surveys in force for one customer; a tapped survey opens a new filling while its
    /// limit of fillings allows it.
    /// </summary>
    public class SurveyListViewModel : SurveyListBaseViewModel
    {
        private SurveyModel _selectedSurveyModel;

        public SurveyListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISurveyRepository surveyRepository)
            : base(navService, analyticsService, surveyRepository)
        {
        }

        protected override List<SurveyModel> Read() => _surveyRepository.GetSurveyList(_customer.ID);

        public SurveyModel SelectedSurveyModel
        {
            get => _selectedSurveyModel;
            set
            {
                if (_selectedSurveyModel != value)
                {
                    _selectedSurveyModel = value;
                    if (_selectedSurveyModel == null || IsBusy) return;
                    var survey = _selectedSurveyModel;
                    // The field is cleared at once, so tapping the same survey again still differs
                    // from it and opens it again.
                    _selectedSurveyModel = null;

                    // Fillings are counted over the survey's period, its end day included.
                    var start = survey.StartDate ?? DateTime.Now.Date;
                    // Exclusive upper bound: an end at 15:00 on day 10 becomes the midnight that
                    // opens day 11. A missing start falls back to today's midnight and a missing
                    // end to today, so the window is then today only.
                    var end = (survey.EndDate ?? DateTime.Now).Date.AddDays(1);
                    // Needs a signed-in session for the territory id; navigation is started
                    // without waiting, as a property setter cannot await.
                    if (_surveyRepository.SurveyValide(_customer.ID, survey.ID, Global.Default.Sesion.TerritoryID, start, end))
                    {
                        NavService.NavigateTo<SurveyEditViewModel, SurveyModel>(survey);
                    }
                    else
                    {
                        Dialogs.Alert("La encuesta ya alcanzó el número de registros permitidos", "Aviso");
                    }
                }
            }
        }

    }
}
