/*
 * Edits one inventory row in place. Init receives the row and a title, loads the visible capture
 * rules for the row's customer type and fills the seven top-level catalogs. It then selects, in
 * each catalog, the entry whose Code matches the code stored on the row. Five of those selections
 * each drive a dependent catalog, so the dependent lists exist only after their parent has been
 * set. SaveCommand copies every selection and the three numeric fields back onto the same row
 * object, flags it and navigates back; CloseCommand leaves without writing anything.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Inventory capture of one product: the fields come from the customer type's inventory rules
    /// (CfgItems), the choices from the inventory catalogs. Saving writes them on the row and marks
    /// it captured (ItWasModified2), which the visit picks up when the list closes.
    /// </summary>
    public class EventInventoryDetailViewModel : BaseViewModel<EventInventoryModel, string>
    {
        private readonly IEventInventoryRepository _inventoryRepository;
        private EventInventoryModel _selectedItem;
        /// <summary>
        /// Null until Init finishes, then true; nothing here sets it back.
        /// </summary>
        private bool? _isLoaded;
        /// <summary>
        /// Numeric fields are kept as decimals while editing, while the row stores them as
        /// invariant-culture strings: ToDecimal converts them on load and ToString on save.
        /// </summary>
        private decimal? _calculate1, _calculate2, _calculate3;
        /// <summary>
        /// Current selection in each catalog; a null selection saves as a null code on the row.
        /// </summary>
        private UserCatalogInfo _matPop, _priceShown, _promo, _promoShown, _disccount, _catalogado, _dealer, _line, _mark, _notes, _approachTrial, _approachSuccess;
        private List<UserCatalogInfo> _catCollection, _dealerCollection, _notesCollection, _approachTrialCollection, _approachSuccessCollection;
        private Command _saveCommand;

        public EventInventoryDetailViewModel(INavService navService, IAnalyticsService analyticsService, IEventInventoryRepository inventoryRepository)
            : base(navService, analyticsService)
        {
            _inventoryRepository = inventoryRepository;
        }

        /// <summary>
        /// Assigns the value and raises PropertyChanged with no equality check. Assigning the same
        /// value therefore still notifies, and for the parent selectors it still reloads the
        /// dependent catalog from the repository.
        /// </summary>
        private void Notify<T>(ref T field, T value, string name)
        {
            field = value;
            OnPropertyChanged(name);
        }

        public string Title { get; private set; }
        public EventInventoryModel SelectedItem { get => _selectedItem; set => Notify(ref _selectedItem, value, nameof(SelectedItem)); }
        public bool? IsLoaded { get => _isLoaded; set => Notify(ref _isLoaded, value, nameof(IsLoaded)); }
        public List<InventoryRulesModel> CfgItems { get; private set; }
        /// <summary>
        /// True when any visible rule has FielName "SKU"; it is computed once, in Init.
        /// </summary>
        public bool loadSku { get; private set; }

        /// <summary>
        /// The last stored inventory of the product.
        /// </summary>
        public string LastInventory => SelectedItem?.InventoryLast.HasValue == true ? SelectedItem.InventoryLast.Value.ToString("n2") : "---";

        public decimal? Calculate1 { get => _calculate1; set => Notify(ref _calculate1, value, nameof(Calculate1)); }
        public decimal? Calculate2 { get => _calculate2; set => Notify(ref _calculate2, value, nameof(Calculate2)); }
        public decimal? Calculate3 { get => _calculate3; set => Notify(ref _calculate3, value, nameof(Calculate3)); }

        /// <summary>
        /// The seven top-level catalogs are set once in Init and raise no change notification. The
        /// five dependent lists below differ: each is replaced whenever its parent selection
        /// changes.
        /// </summary>
        public List<UserCatalogInfo> MatPopCollection { get; private set; }
        public List<UserCatalogInfo> PriceShownCollection { get; private set; }
        public List<UserCatalogInfo> PromoCollection { get; private set; }
        public List<UserCatalogInfo> PromoShownCollection { get; private set; }
        public List<UserCatalogInfo> DisccountCollection { get; private set; }
        public List<UserCatalogInfo> LineCollection { get; private set; }
        public List<UserCatalogInfo> MarkCollection { get; private set; }
        public List<UserCatalogInfo> CatCollection { get => _catCollection; private set => Notify(ref _catCollection, value, nameof(CatCollection)); }
        public List<UserCatalogInfo> DealerCollection { get => _dealerCollection; private set => Notify(ref _dealerCollection, value, nameof(DealerCollection)); }
        public List<UserCatalogInfo> NotesCollection { get => _notesCollection; private set => Notify(ref _notesCollection, value, nameof(NotesCollection)); }
        public List<UserCatalogInfo> ApproachTrialCollection { get => _approachTrialCollection; private set => Notify(ref _approachTrialCollection, value, nameof(ApproachTrialCollection)); }
        public List<UserCatalogInfo> ApproachSuccessCollection { get => _approachSuccessCollection; private set => Notify(ref _approachSuccessCollection, value, nameof(ApproachSuccessCollection)); }

        // Choosing a value in a parent catalog loads the dependent one.
        public UserCatalogInfo SelectedMatPopItem
        {
            get => _matPop;
            set
            {
                Notify(ref _matPop, value, nameof(SelectedMatPopItem));
                // A null selection yields an empty list rather than null, so once this setter has
                // run, lookups in CatCollection never meet a null list.
                CatCollection = value == null ? new List<UserCatalogInfo>() : _inventoryRepository.GetCatCatalog(value.Code);
            }
        }

        public UserCatalogInfo SelectedPriceShownItem
        {
            get => _priceShown;
            set
            {
                Notify(ref _priceShown, value, nameof(SelectedPriceShownItem));
                DealerCollection = value == null ? new List<UserCatalogInfo>() : _inventoryRepository.GetDealerCatalog(value.Code);
            }
        }

        public UserCatalogInfo SelectedPromoItem
        {
            get => _promo;
            set
            {
                Notify(ref _promo, value, nameof(SelectedPromoItem));
                NotesCollection = value == null ? new List<UserCatalogInfo>() : _inventoryRepository.GetNotesCatalog(value.Code);
            }
        }

        public UserCatalogInfo SelectedPromoShownItem
        {
            get => _promoShown;
            set
            {
                Notify(ref _promoShown, value, nameof(SelectedPromoShownItem));
                ApproachTrialCollection = value == null ? new List<UserCatalogInfo>() : _inventoryRepository.GetApproachTrialCatalog(value.Code);
            }
        }

        public UserCatalogInfo SelectedDisccountItem
        {
            get => _disccount;
            set
            {
                Notify(ref _disccount, value, nameof(SelectedDisccountItem));
                ApproachSuccessCollection = value == null ? new List<UserCatalogInfo>() : _inventoryRepository.GetApproachSuccessCatalog(value.Code);
            }
        }

        public UserCatalogInfo SelectedCatalogadoItem { get => _catalogado; set => Notify(ref _catalogado, value, nameof(SelectedCatalogadoItem)); }
        public UserCatalogInfo SelectedDealerItem { get => _dealer; set => Notify(ref _dealer, value, nameof(SelectedDealerItem)); }
        public UserCatalogInfo SelectedLineItem { get => _line; set => Notify(ref _line, value, nameof(SelectedLineItem)); }
        public UserCatalogInfo SelectedMarkItem { get => _mark; set => Notify(ref _mark, value, nameof(SelectedMarkItem)); }
        public UserCatalogInfo SelectedNotesItem { get => _notes; set => Notify(ref _notes, value, nameof(SelectedNotesItem)); }
        public UserCatalogInfo SelectedApproachTrialItem { get => _approachTrial; set => Notify(ref _approachTrial, value, nameof(SelectedApproachTrialItem)); }
        public UserCatalogInfo SelectedApproachSuccessItem { get => _approachSuccess; set => Notify(ref _approachSuccess, value, nameof(SelectedApproachSuccessItem)); }

        public override Task Init(EventInventoryModel item, string title)
        {
            Title = title;
            OnPropertyChanged(nameof(Title));
            SelectedItem = item;
            // Rules come from the row's CustomerType, or from the global one when that is null.
            // The filter Visible != false keeps rules whose Visible is true or null, and the
            // result is ordered by Sequence. The row must not be null, since it is dereferenced
            // here.
            CfgItems = _inventoryRepository.GetInventoryRules(item.CustomerType ?? Global.Default.CustomerType)
                .Where(r => r.Visible != false).OrderBy(r => r.Sequence).ToList();
            loadSku = CfgItems.Any(r => r.FielName == "SKU");
            OnPropertyChanged(nameof(loadSku));
            // LastInventory depends on SelectedItem, whose setter notifies only itself, so it is
            // raised here. It shows InventoryLast with two decimals in the current culture (1234.5
            // shows as 1,234.50 under en-US), or "---" when there is no value.
            OnPropertyChanged(nameof(LastInventory));
            // These catalogs must be filled before the selections below look up codes in them.
            MatPopCollection = _inventoryRepository.GetMatPopCatalog();
            PriceShownCollection = _inventoryRepository.GetPriceShownCatalog();
            PromoCollection = _inventoryRepository.GetPromoCatalog();
            PromoShownCollection = _inventoryRepository.GetPromoShownCatalog();
            DisccountCollection = _inventoryRepository.GetDisccountCatalog();
            LineCollection = _inventoryRepository.GetLineCatalog();
            MarkCollection = _inventoryRepository.GetMarkCatalog();
            // Parents are selected before their dependents because each parent setter fills a
            // dependent collection that is null until then. If the dependent lookups ran above
            // this block, FirstOrDefault would throw on a null source. A stored code with no match
            // selects null, which gives that parent an empty dependent list.
            SelectedMatPopItem = MatPopCollection.FirstOrDefault(s => s.Code == item.MatPop);
            SelectedPriceShownItem = PriceShownCollection.FirstOrDefault(s => s.Code == item.PriceShown);
            SelectedPromoItem = PromoCollection.FirstOrDefault(s => s.Code == item.Promo);
            SelectedPromoShownItem = PromoShownCollection.FirstOrDefault(s => s.Code == item.PromoShown);
            SelectedDisccountItem = DisccountCollection.FirstOrDefault(s => s.Code == item.Disccount);
            SelectedLineItem = LineCollection.FirstOrDefault(s => s.Code == item.Line);
            SelectedMarkItem = MarkCollection.FirstOrDefault(s => s.Code == item.Mark);
            SelectedCatalogadoItem = CatCollection.FirstOrDefault(s => s.Code == item.Catalog);
            SelectedDealerItem = DealerCollection.FirstOrDefault(s => s.Code == item.Dealer);
            SelectedNotesItem = NotesCollection.FirstOrDefault(s => s.Code == item.Notes);
            SelectedApproachTrialItem = ApproachTrialCollection.FirstOrDefault(s => s.Code == item.ApproachTrial);
            SelectedApproachSuccessItem = ApproachSuccessCollection.FirstOrDefault(s => s.Code == item.ApproachSuccess);
            // Missing or unparsable values load as null, which leaves the field empty.
            Calculate1 = ToDecimal(item.Calculate1);
            Calculate2 = ToDecimal(item.Calculate2);
            Calculate3 = ToDecimal(item.Calculate3);
            // Set last, after every list and selection is in place.
            IsLoaded = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Parses with the invariant culture, so a stored "12.5" reads as 12.5 whatever the device
        /// culture. Null, empty or non-numeric text returns null instead of throwing.
        /// </summary>
        private static decimal? ToDecimal(string value)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : (decimal?)null;
        }

        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () =>
        {
            var item = SelectedItem;
            // A mandatory product needs an Inventory value. Without one, the user is warned,
            // nothing on the row changes and the page stays open.
            if (item.Mandatory && !item.Inventory.HasValue)
            {
                await Dialogs.AlertAsync("Capture el inventario del producto", "Aviso");
                return;
            }
            // Every field is overwritten, so a catalog left unselected clears the code that was
            // previously stored on the row.
            item.MatPop = SelectedMatPopItem?.Code;
            item.PriceShown = SelectedPriceShownItem?.Code;
            item.Promo = SelectedPromoItem?.Code;
            item.PromoShown = SelectedPromoShownItem?.Code;
            item.Disccount = SelectedDisccountItem?.Code;
            item.Catalog = SelectedCatalogadoItem?.Code;
            item.Dealer = SelectedDealerItem?.Code;
            item.Line = SelectedLineItem?.Code;
            item.Mark = SelectedMarkItem?.Code;
            item.Notes = SelectedNotesItem?.Code;
            item.ApproachTrial = SelectedApproachTrialItem?.Code;
            item.ApproachSuccess = SelectedApproachSuccessItem?.Code;
            // Written with the invariant culture so that ToDecimal reads them back on the next
            // Init; an empty field stores null.
            item.Calculate1 = Calculate1?.ToString(CultureInfo.InvariantCulture);
            item.Calculate2 = Calculate2?.ToString(CultureInfo.InvariantCulture);
            item.Calculate3 = Calculate3?.ToString(CultureInfo.InvariantCulture);
            // Both flags are set on the same object that Init received, so any caller holding that
            // row sees the changes after GoBack.
            item.ItWasModified = true;
            item.ItWasModified2 = true;
            await NavService.GoBack();
        }));

        /// <summary>
        /// Leaves without copying anything: selections made on the page are discarded, and the
        /// row's flags stay as they were.
        /// </summary>
        public async void CloseCommand()
        {
            await NavService.GoBack();
        }
    }
}
