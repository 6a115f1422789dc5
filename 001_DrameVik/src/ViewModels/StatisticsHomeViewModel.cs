using System.Threading.Tasks;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Statistics home ("ESTA" tile): its charts read the coverage, the coverage by customer and
    /// by category that the sync stored (SyncDataToServer fetches them when due).
    /// </summary>
    public class StatisticsHomeViewModel : BaseViewModel
    {
        private Command _closeCommand;

        public StatisticsHomeViewModel(INavService navService, IAnalyticsService analyticsService) : base(navService, analyticsService)
        {
        }

        public override Task Init()
        {
            return Task.CompletedTask;
        }

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));
    }
}
