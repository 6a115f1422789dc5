/*
 * Shows the territory's change requests. LoadData reloads Items from the repository with the
 * current filter, always sorted by Date1, and keeps only those whose FullName contains the search
 * text. The search and cancel commands both end in LoadData, the filter icon only toggles the
 * popup, and Total follows the number of rows shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// "Estatus ABC" (ValidationListPage): the change requests of the territory by kind (the page
    /// sets FilterSearchItem.Type to NEW, INAC or MODF and Status to PEND, ACPT, RJCT or empty),
    /// narrowed by the searched name.
    /// </summary>
    public class ValidationListViewModel : BaseViewModel
    {
        private readonly IValidationRepository _validationRepository;
        private int _total;
        private string _searchText;
        private bool _displayPopup;
        private Command _searchCommand;
        private Command _searchCancelCommand;
        private Command _closeCommand;
        private Command _tapCommandImgFiltro;

        public ObservableCollection<ValidationModel> Items { get; } = new ObservableCollection<ValidationModel>();
        public ValidationModel FilterSearchItem { get; set; }
        public ValidationModel SelectedItem { get; set; }
        public string f_icons => "filterorange.png";

        public int Total
        {
            get { return _total; }
            set { _total = value; OnPropertyChanged(); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; OnPropertyChanged(); }
        }

        public bool DisplayPopup
        {
            get { return _displayPopup; }
            set { _displayPopup = value; OnPropertyChanged(); }
        }

        public ValidationListViewModel(INavService navService, IValidationRepository validationRepository) : base(navService)
        {
            _validationRepository = validationRepository;
            // Starts on Type NEW with an empty Status and descending order.
            FilterSearchItem = new ValidationModel { Type = Constants.STATUS_NEW, Status = "", Desc = true };
        }

        public override Task Init()
        {
            LoadData();
            return Task.CompletedTask;
        }

        public void LoadData()
        {
            // A reload asked while one runs is dropped, not queued.
            if (IsBusy)
                return;
            IsBusy = true;
            // Cleared first, so a failed load can leave the list empty or partly filled.
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                // A null or blank search becomes "", which keeps every row.
                var text = (SearchText ?? "").Trim();
                // Case is ignored: the text "ana" keeps "Mariana" and "ANA LUZ".
                foreach (var item in _validationRepository.GetValidationList(FilterSearchItem, ValidationSortEnum.Date1)
                    .Where(s => text.Length == 0 || s.FullName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    Items.Add(item);
                }
                // Not reached when the load throws, so Total then keeps its earlier value.
                Total = Items.Count;
            }
            catch (Exception er)
            {
                Dialogs.Alert("Error:" + er.Message);
            }
            // Placed after the catch, which swallows the error, so the loader is hidden and IsBusy
            // reset on both paths.
            Dialogs.HideLoading();
            IsBusy = false;
        }

        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(LoadData));

        public Command SearchCancelCommand => _searchCancelCommand ?? (_searchCancelCommand = new Command(() =>
        {
            // The text is cleared first so the reload keeps all rows.
            SearchText = null;
            LoadData();
        }));

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));

        public Command TapCommand_img_filtro => _tapCommandImgFiltro ?? (_tapCommandImgFiltro = new Command(() => DisplayPopup = !DisplayPopup));
    }
}
