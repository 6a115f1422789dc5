/*
 * Shows validation records for one customer. Init receives the customer, clears the status filter
 * and loads records with status "PEND". LoadData queries the validation repository by customer ID,
 * status and the filter item, including the descending flag. It fills Items and sets Total to
 * their count.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Xamarin.Forms;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.Views;
using DrameVik.Models;
using Syncfusion.SfDataGrid.XForms;
using System.Net.Http;

namespace DrameVik.ViewModels
{
    public class CustomerHistoryABCViewModel : BaseViewModel<CustomerModel>
    {
        private readonly IDefaultRepository _defaultRepository;
        private readonly IValidationRepository _validationRepository;
        

        public ObservableCollection<ValidationModel> Items { get; private set; }
        public ValidationModel FilterSearchItem { get; set; }

        private int _total = 0;
        public int Total { get => _total; set { _total = value; OnPropertyChanged(nameof(Total)); } }

        /// <summary>
        /// Replaced by Init's entry. A null entry makes the ID lookup in LoadData fail inside its
        /// try block, which shows an error alert.
        /// </summary>
        public CustomerModel SelectedItem = new CustomerModel();
        private MessageSortEnum Sort { get; set; } = MessageSortEnum.Send;

        public CustomerHistoryABCViewModel(IDefaultRepository defaultRepository,
            IValidationRepository validationRepository,
            INavService navService, IAnalyticsService analyticsService) : base(navService, analyticsService)
        {
            _validationRepository = validationRepository;
            _defaultRepository = defaultRepository;

            FilterSearchItem = new ValidationModel();
            Items = new ObservableCollection<ValidationModel>();
            SelectedItem = new CustomerModel();
            Desc = true;
        }


        public override async Task Init(CustomerModel entry)
        {
            FilterSearchItem.Status = "";
            SelectedItem = entry;
            LoadData("PEND");
        }

        


        public void LoadData(string stat)
        {
            // A call made while another load is running returns without loading. Items is cleared
            // before the query, so after a failure the list is empty or partial and Total keeps
            // its old value.
            if (IsBusy) return;
            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                // Desc is set to true in the constructor and copied into the filter on every load.
                FilterSearchItem.Desc = Desc;
                foreach (var item in _validationRepository.GetValidationListbycust(SelectedItem.ID,
                    stat,
                    FilterSearchItem))
                {
                    Items.Add(item);
                }
                Total = Items.Count;
            }
            catch (Exception er)
            {
                Dialogs.Alert("Error:" + er.Message);
            }

            Dialogs.HideLoading();
            IsBusy = false;
        }

        bool Desc { get; set; }

        public void CloseCommands()
        {
            NavService.GoBack();
        }
    }
}
