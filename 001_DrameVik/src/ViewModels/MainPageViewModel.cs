/*
 * Main page view model that only passes the navigation service to BaseViewModel; its Init override
 * does nothing, so nothing loads when the page initializes.
 */
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Syncfusion.SfSchedule.XForms;
using MasterDetailPage = Xamarin.Forms.MasterDetailPage;

namespace DrameVik.ViewModels
{
    public class MainPageViewModel : BaseViewModel
    {
        public MainPageViewModel(INavService navService)
            : base(navService)
        {

        }

        public override async System.Threading.Tasks.Task Init()
        {

        }
    }
}
