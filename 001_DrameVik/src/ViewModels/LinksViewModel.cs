/*
 * Lists the links loaded from the default repository and opens the details view for the one the
 * user picks, passing the chosen LinksModel as navigation data.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.Repositories;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public class LinksViewModel : BaseViewModel
    {
        private readonly IDefaultRepository _defaultRepository;

        public LinksViewModel(IDefaultRepository defaultRepository, INavService navService, IAnalyticsService analyticsService)
                : base(navService, analyticsService)
        {
            Items = new ObservableCollection<LinksModel>();
            _defaultRepository = defaultRepository;
        }
        public ObservableCollection<LinksModel> Items { get; private set; }

        /// <summary>
        /// Clears Items before copying in the repository list, so repeated Init calls do not
        /// duplicate entries.
        /// </summary>
        public override async Task Init()
        {
            List<LinksModel> item = _defaultRepository.GetLinksModels();

            Items.Clear();
            foreach (var var in item)
            {
                Items.Add(var);
            }


        }
        Command _CloseCommand;
        public Command CloseCommand =>
            _CloseCommand ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));

        private LinksModel _selectedItem { get; set; }
        /// <summary>
        /// Picking a link navigates to its details view from within this setter.
        /// </summary>
        public LinksModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    // Here the busy check comes before the assignment, so a pick made while busy
                    // is dropped without being stored.
                    if (IsBusy)
                        return;

                    _selectedItem = value;
                    IsBusy = true;
                    NavService.NavigateTo<LinksDetailsViewModel, LinksModel>(_selectedItem);
                    // After navigating, the field is reset to null without raising a notification,
                    // so picking the same link again counts as a new selection.
                    _selectedItem = null;
                    IsBusy = false;
                }
            }

        }

        /// <summary>
        /// Navigates back without awaiting, then asks the running App to clean its sleep session
        /// object. Any exception from that step, including a failed cast to App, is caught and
        /// ignored.
        /// </summary>
        public void CloseCommands()
        {
            NavService.GoBack();

            try
            {
                ((App)Xamarin.Forms.Application.Current).CleanSleepSessionObject();
            }
            catch { }
        }
    }
}
