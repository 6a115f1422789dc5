using System.Threading.Tasks;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Binding context of SortByPopupPage, whose sort options are plain labels.
    /// </summary>
    public class SortByPopupViewModel : BaseViewModel
    {
        public SortByPopupViewModel(INavService navService) : base(navService)
        {
        }

        public override Task Init()
        {
            return Task.CompletedTask;
        }
    }
}
