/*
 * Lists extra activities, filtered by FilterSearchItem and ordered by the Sort field together with
 * a descending flag. Init limits the filter to status PEND, sets descending order and loads the
 * list, and SortCommand changes the order and reloads. Selecting a row opens the edit screen for
 * that activity, and NewCommand opens it blank when a cycle exists. After a successful save, the
 * edit view model calls LoadData on this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;
using DrameVik.Views;
using Syncfusion.SfPopupLayout.XForms;

namespace DrameVik.ViewModels
{
    public class ActivityViewModel : BaseViewModel
    {
        private readonly IExtraActivityRepository _extraActivityRepository;
        private readonly IDefaultRepository _defaultRepository;

        public ObservableCollection<ExtraActivityModel> Items { get; private set; }

        private int _total;
        public int Total
        {
            get => _total;
            set
            {
                _total = value;
                OnPropertyChanged("Total");
            }
        }

        /// <summary>
        /// Default order is by start date; because Init also sets Desc to true, the first load asks
        /// for descending start-date order.
        /// </summary>
        private ExtraActivitySortEnum Sort { get; set; } = ExtraActivitySortEnum.StartDate;

        public ActivityViewModel(INavService navService, IAnalyticsService analyticsService, IDefaultRepository defaultRepository, IExtraActivityRepository extraActivityRepository) : base(navService, analyticsService)
        {
            _extraActivityRepository = extraActivityRepository;
            _defaultRepository = defaultRepository;

            Items = new ObservableCollection<ExtraActivityModel>();

            FilterSearchItem = new ExtraActivityModel();
        }

        public override async Task Init()
        {
            FilterSearchItem.Status = "PEND";
            Desc = true;
            LoadData();
        }

        private Command _CloseCommand;
        public Command CloseCommand
        {
            get => _CloseCommand ??
                (_CloseCommand = new Command(async () => await NavService.GoBack()));
        }

        public ExtraActivityModel FilterSearchItem { get; set; }

        /// <summary>
        /// Does nothing while busy. Otherwise it clears Items, shows a loading mask, copies Desc
        /// into the filter and refills the list from the repository, with Total set to the new
        /// count. An exception is shown as an alert, and the mask and busy flag are reset either
        /// way.
        /// </summary>
        public void LoadData()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", Acr.UserDialogs.MaskType.Black);
            try
            {
                FilterSearchItem.Desc = Desc;
                foreach (var item in _extraActivityRepository.GetExtraActivityList(FilterSearchItem, Sort))
                {
                    Items.Add(item);
                }

                Total = Items.Count;
            }
            catch (Exception e)
            {
                Dialogs.Alert("Incidencia:" + e.Message);
            }

            Dialogs.HideLoading();
            IsBusy = false;
        }

        private bool Desc { get; set; }

        private Command _sortcommand;
        public Command SortCommand
        {
            get => _sortcommand ??
                (_sortcommand = new Command<string>(param =>
                 {
                     // Picking the current sort column again flips the direction, while picking
                     // another column keeps the current one. For example, sorting by start date
                     // with Desc true and passing the start-date value again gives Desc false.
                     if ((int)Sort == Extend.ToInt(param))
                     {
                         Desc = !Desc;
                     }

                     Sort = (ExtraActivitySortEnum)Extend.ToInt(param);
                     LoadData();
                 }));
        }

        private ExtraActivityModel _selectedItem { get; set; }
        public ExtraActivityModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Opens the edit screen for the newly chosen row without awaiting the navigation,
                // then clears the backing field without raising a change, so choosing the same row
                // again still counts as a change.
                if (_selectedItem != value)
                {
                    _selectedItem = value;

                    if (IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;

                    NavService.NavigateTo<ActivityEditViewModel, ExtraActivityModel>(_selectedItem);
                    _selectedItem = null;

                    IsBusy = false;
                }
            }
        }

        private Command _newCommand;
        public Command NewCommand
        {
            get => _newCommand ??
                (_newCommand = new Command(async () =>
                {
                    // New activities are only allowed inside a cycle; otherwise each ID0104
                    // message is shown as an alert.
                    if (ThereIsACycle)
                    {
                        await NavService.NavigateTo<ActivityEditViewModel, ExtraActivityModel>(null);
                    }
                    else
                    {
                        var msg = _defaultRepository.GetSystemMessage("ID0104", "", 0);
                        foreach (var item in msg)
                        {
                            Dialogs.Alert(item.Description);
                        }
                    }
                }));
        }
    }

}
