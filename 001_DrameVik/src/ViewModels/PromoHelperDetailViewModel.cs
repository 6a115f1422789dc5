using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Shows an HTML or image visual aid during a visit; closing it stamps the end time on the
    /// visit's view log entry, like PromoHelperPdfViewModel does for PDF aids.
    /// </summary>
    public class PromoHelperDetailViewModel : BaseViewModel<PromoHelperInfo>
    {
        private PromoHelperInfo _entry;
        private Command _closeCommand;

        public PromoHelperDetailViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        public PromoHelperInfo SelectedItem
        {
            get => _entry;
            set
            {
                _entry = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ObservableCollection<EventPromoHelperLog> Collection { get; set; }

        public override Task Init(PromoHelperInfo info)
        {
            Collection = info.Collection;
            SelectedItem = info;
            return Task.CompletedTask;
        }

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () =>
        {
            var log = Collection?.SingleOrDefault(s => s.PromoHelperLogId == SelectedItem.PromoHelperLogId);
            if (log != null)
                log.EndDate = DateTime.Now;
            await NavService.GoBack();
        }));
    }
}
