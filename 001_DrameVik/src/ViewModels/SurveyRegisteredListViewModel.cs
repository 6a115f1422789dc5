using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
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
    public class SurveyRegisteredListViewModel : BaseViewModel<CustomerModel>
    {
        private readonly ISurveyRepository _surveyRepository;
        private CustomerModel _customer;
        private SurveyModel _selectedSurveyModel;
        private Command _CloseCommand;
        private Command _AddCommand;

        public ObservableCollection<SurveyModel> Items { get; private set; }

        public SurveyRegisteredListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISurveyRepository surveyRepository)
            : base(navService, analyticsService)
        {
            _surveyRepository = surveyRepository;
            Items = new ObservableCollection<SurveyModel>();
        }

        public override async Task Init(CustomerModel customer)
        {
            _customer = customer;
            LoadData();
        }

        public void LoadData()
        {
            if (IsBusy || _customer == null) return;
            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                foreach (var item in _surveyRepository.GetRegisteredSurveyList(_customer.ID))
                {
                    Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            Dialogs.HideLoading();
            IsBusy = false;
        }

        public SurveyModel SelectedSurveyModel
        {
            get => _selectedSurveyModel;
            set
            {
                if (_selectedSurveyModel != value)
                {
                    _selectedSurveyModel = value;
                    if (_selectedSurveyModel == null || IsBusy) return;
                    NavService.NavigateTo<SurveyEditViewModel, SurveyModel>(_selectedSurveyModel);
                    _selectedSurveyModel = null;
                }
            }
        }

        public Command AddCommand => _AddCommand
            ?? (_AddCommand = new Command(async () =>
            {
                await NavService.NavigateTo<SurveyListViewModel, CustomerModel>(_customer);
            }));

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
