/*
 * Lists promotional material entries from the repository and counts them. Init creates a fresh
 * Items collection and calls LoadData, which copies the repository's entries into it and sets
 * Total to their count. NextCommand opens the shipment history list, and CloseCommand navigates
 * back.
 */
using System;
using System.Collections.ObjectModel;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Acr.UserDialogs;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
  
    public class MaterialViewModel : BaseViewModel
    {
        private int _total;
        private readonly IPromoMaterialRepository _materialRepository;
        Command _CloseCommand;
        private ObservableCollection<MaterialEntryModel> _items;

        public int Total
        {
            get { return _total; }
            set { _total = value; OnPropertyChanged("Total"); }
        }


        public MaterialViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IPromoMaterialRepository materialRepository)
            : base(navService, analyticsService)
        {
            _materialRepository = materialRepository;


        }

        public override async Task Init()
        {

            // Must come before LoadData, which calls Items.Clear and would throw on the null
            // collection before the first Init; a new instance also raises PropertyChanged through
            // the setter.
            Items = new ObservableCollection<MaterialEntryModel>();
            LoadData();
        }

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
        public ObservableCollection<MaterialEntryModel> Items
        {
            get
            {
                return _items;
            }

            set
            {
                // Only a different instance raises PropertyChanged; clearing and refilling the
                // same collection relies on the collection's own change events.
                if (_items != value)
                {
                    _items = value;
                    OnPropertyChanged("Items");
                }
            }
        }
        public void LoadData()
        {
            // A call made while a load is running returns at once, leaving Items and Total as they
            // are.
            if (IsBusy) return;
            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {


                foreach (var item in _materialRepository.GetPromotionalMaterialData())
                {
                    Items.Add(item);
                }
                // Set only after the loop, so if the repository throws, Total keeps its earlier
                // value even though Items was cleared.
                Total = Items.Count;
            }
            catch (Exception ex)
            {
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            // Runs after both the success and the alert path, so the loading dialog is always
            // dismissed before IsBusy is released.
            Dialogs.HideLoading();
            IsBusy = false;
        }

        private Command _NextCommand;
        public Command NextCommand => _NextCommand
            ?? (_NextCommand = new Command(async () =>
            {
                 await NavService.NavigateTo<MaterialHistoryListViewModel>();
            }));
    }
}
