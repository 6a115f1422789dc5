using System.Collections.ObjectModel;
using System.Threading.Tasks;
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
            LoadItems(Items, _sampleRepository.GetSamplesData);
        }

        public Command NextCommand => _nextCommand
            ?? (_nextCommand = new Command(async () =>
            {
                await NavService.NavigateTo<ShipmentHistoryListViewModel>();
            }));
    }
}
