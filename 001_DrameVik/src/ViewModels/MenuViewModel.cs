using System.Threading.Tasks;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// BindingContext of the tab bar (MenuPage); it carries the last-sync label the tabs share.
    /// </summary>
    public class MenuViewModel : BaseViewModel
    {
        public MenuViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
            LoadSyncInfo();
        }

        public override Task Init()
        {
            LoadSyncInfo();
            return Task.CompletedTask;
        }
    }
}
