using System.Collections.Generic;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The surveys already filled for one customer, one row per filling. A tapped row opens
    /// the filling; AddCommand lists the surveys that can be filled.
    /// </summary>
    public class SurveyRegisteredListViewModel : SurveyListBaseViewModel
    {
        private SurveyModel _selectedSurveyModel;
        private Command _AddCommand;

        public SurveyRegisteredListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISurveyRepository surveyRepository)
            : base(navService, analyticsService, surveyRepository)
        {
        }

        protected override List<SurveyModel> Read() => _surveyRepository.GetRegisteredSurveyList(_customer.ID);

        public SurveyModel SelectedSurveyModel
        {
            get => _selectedSurveyModel;
            set => OpenSelected(ref _selectedSurveyModel, value, s => NavService.NavigateTo<SurveyEditViewModel, SurveyModel>(s));
        }

        public Command AddCommand => _AddCommand
            ?? (_AddCommand = new Command(async () =>
            {
                await NavService.NavigateTo<SurveyListViewModel, CustomerModel>(_customer);
            }));
    }
}
