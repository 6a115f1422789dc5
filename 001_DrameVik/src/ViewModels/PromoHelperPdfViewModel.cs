/*
 * Holds a PromoHelperInfo for a PDF view and exposes it and its log collection for binding. Init
 * must run before CloseCommand, because closing looks up the log entry whose id matches
 * SelectedItem, sets its EndDate to the current time, and then navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public class PromoHelperPdfViewModel : BaseViewModel<PromoHelperInfo>
    {
        private readonly IPromoHelperRepository _promoHelperRepository;

        #region SelectedItem (Property PromoHelperInfo)
        PromoHelperInfo _entry;
        public PromoHelperInfo SelectedItem
        {
            get { return _entry; }
            set
            {
                _entry = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }
        #endregion
        public ObservableCollection<EventPromoHelperLog> Collection { get; set; }
        public PromoHelperPdfViewModel(INavService navService,
        IAnalyticsService analyticsService,
        IPromoHelperRepository promoHelperRepository
        )
        : base(navService, analyticsService) { _promoHelperRepository = promoHelperRepository; }
        public override async Task Init(PromoHelperInfo info)
        {
            SelectedItem = info;
            Collection = info.Collection;
        }
        #region CloseCommand
        Command _CloseCommand;
        /// <summary>
        /// Built on first access and cached in _CloseCommand, so every binding shares one instance.
        /// </summary>
        public Command CloseCommand => _CloseCommand ?? (_CloseCommand = new Command(async () =>
        {
            // SingleOrDefault throws InvalidOperationException if more than one entry shares the
            // selected log id.
            Collection.Where(s => s.PromoHelperLogId == SelectedItem.PromoHelperLogId).SingleOrDefault().EndDate = DateTime.Now;
            await NavService.GoBack();
        }));
        #endregion
    }
}
