using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Statistics home ("ESTA" tile): on opening, refreshes from the server the coverage, the
    /// coverage by customer and by category that its charts read (each call is skipped offline).
    /// </summary>
    public class StatisticsHomeViewModel : BaseViewModel
    {
        private Command _closeCommand;

        public StatisticsHomeViewModel(INavService navService, IAnalyticsService analyticsService) : base(navService, analyticsService)
        {
        }

        public override async Task Init()
        {
            Dialogs.ShowLoading("Actualizando estadísticas", MaskType.Clear);
            try
            {
                await GetEventCoverage();
                await GetSaveCoberturaClientes();
                await GetSaveCoberturaByCategoria();
            }
            finally
            {
                Dialogs.HideLoading();
            }
        }

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));
    }
}
