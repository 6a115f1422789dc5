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
    /// Samples tab: the sample stock of each product, delivered and available.
    /// </summary>
    public class SamplesPageModel : BaseViewModel
    {
        private readonly ISampleRepository _sampleRepository;
        private Command _nextCommand;

        public ObservableCollection<SampleEntryModel> Items { get; private set; }

        public SamplesPageModel(INavService navService,
            IAnalyticsService analyticsService,
            ISampleRepository sampleRepository)
            : base(navService, analyticsService)
        {
            _sampleRepository = sampleRepository;
            Items = new ObservableCollection<SampleEntryModel>();
        }

        public override async Task Init()
        {
            LoadData();
        }

        /// <summary>
        /// Reloads the stock; the tab calls it each time it appears.
        /// </summary>
        public void LoadData()
        {
            if (IsBusy) return;
            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                foreach (var item in _sampleRepository.GetSamplesData())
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

        public Command NextCommand => _nextCommand
            ?? (_nextCommand = new Command(async () =>
            {
                await NavService.NavigateTo<ShipmentHistoryListViewModel>();
            }));
    }
}
