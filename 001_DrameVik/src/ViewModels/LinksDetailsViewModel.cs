/*
 * Shows a single link. Navigation passes a LinksModel to Init, which exposes it as SelectedItem,
 * and both CloseCommand and GoBack return to the previous page.
 */
using System;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public class LinksDetailsViewModel : BaseViewModel<LinksModel>
	{
        private LinksModel _entry;


        public LinksDetailsViewModel(INavService navService, IAnalyticsService analyticsService)
           : base(navService, analyticsService)
        {

        }

        /// <summary>
        /// Raises PropertyChanged only when a different instance is assigned.
        /// </summary>
        public LinksModel SelectedItem 
        {
            get { return _entry; }
            set
            {
                if (_entry != value)
                {
                    _entry = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public override async Task Init(LinksModel info)
        {
            SelectedItem = info;
        }

        Command _CloseCommand;
        /// <summary>
        /// Built on first read and cached for later reads.
        /// </summary>
        public Command CloseCommand =>
            _CloseCommand ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));


        /// <summary>
        /// Declared async void, so callers cannot await the navigation.
        /// </summary>
        public async void GoBack()
        {
            await NavService.GoBack();
        }
    }
}
