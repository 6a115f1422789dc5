using System.Threading.Tasks;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Support screen; its tiles act on their own, so the view model only closes it.
    /// </summary>
    public class SupportViewModel : BaseViewModel
    {
        private Command _CloseCommand;

        public SupportViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        /// <summary>
        /// This screen has nothing to load before it is shown.
        /// </summary>
        public override async Task Init()
        {
        }

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
