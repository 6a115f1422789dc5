/*
 * Shows a visit's inventory rows in a grid and decides which calculated columns appear. Init takes
 * the rows and reads the edit switch from the global defaults. It then finds the customer type
 * from the rows and loads that type's inventory rules from the repository. IsComplete is set only
 * after the column texts and flags are in place. SaveCommand and CloseCommand both navigate back:
 * the first flags every row as modified, and the second turns the global edit switch back on.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Grid of a visit's inventory. The calculated columns follow the Calculate1..3 inventory rules
    /// of the customer type ("field,operator,field"); the grid is editable only when
    /// Global.Default.EnableGridInventory allows it.
    /// </summary>
    public class EventInventoryViewModel : BaseViewModel<ObservableCollection<EventInventoryModel>, string>
    {
        private readonly IEventInventoryRepository _inventoryRepository;
        private ObservableCollection<EventInventoryModel> _collection;
        private string _title;
        private bool _enableEdit;
        private int _isComplete;
        private Command _saveCommand;

        public EventInventoryViewModel(INavService navService, IAnalyticsService analyticsService, IEventInventoryRepository inventoryRepository)
            : base(navService, analyticsService)
        {
            _inventoryRepository = inventoryRepository;
        }

        public ObservableCollection<EventInventoryModel> EventInventoryCollection
        {
            get => _collection;
            set
            {
                _collection = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        public bool EnableEdit
        {
            get => _enableEdit;
            set
            {
                _enableEdit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 1 once the rows and rules are loaded; the page then shows the grid.
        /// </summary>
        public int IsComplete
        {
            get => _isComplete;
            set
            {
                _isComplete = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when the customer type has no rule for that calculated column.
        /// </summary>
        public bool SCalculate1 { get; private set; } = true;
        public bool SCalculate2 { get; private set; } = true;
        public bool SCalculate3 { get; private set; } = true;
        public string propcalculate1 { get; private set; }
        public string propcalculate2 { get; private set; }
        public string propcalculate3 { get; private set; }

        public override Task Init(ObservableCollection<EventInventoryModel> collection, string title)
        {
            EventInventoryCollection = collection ?? new ObservableCollection<EventInventoryModel>();
            Title = title;
            EnableEdit = Global.Default.EnableGridInventory;
            // The customer type is the first non-empty one among the rows. If no row has one, or
            // there are no rows, the global default is used.
            var customerType = EventInventoryCollection.Select(s => s.CustomerType).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? Global.Default.CustomerType;
            var rules = _inventoryRepository.GetInventoryRules(customerType);
            // A rule counts when its FielName matches and Visible is true or null; only an
            // explicit false hides it. The first match wins, and its Description becomes the
            // column text.
            propcalculate1 = rules.FirstOrDefault(r => r.FielName == "Calculate1" && r.Visible != false)?.Description;
            propcalculate2 = rules.FirstOrDefault(r => r.FielName == "Calculate2" && r.Visible != false)?.Description;
            propcalculate3 = rules.FirstOrDefault(r => r.FielName == "Calculate3" && r.Visible != false)?.Description;
            // Either no matching rule or a rule with an empty description leaves the flag true.
            SCalculate1 = string.IsNullOrEmpty(propcalculate1);
            SCalculate2 = string.IsNullOrEmpty(propcalculate2);
            SCalculate3 = string.IsNullOrEmpty(propcalculate3);
            // Set last, so the page does not show the grid before the column texts and flags are
            // known.
            IsComplete = 1;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Keeps the edited rows: they are marked modified and saved with the visit.
        /// </summary>
        public Command SaveCommand => _saveCommand ?? (_saveCommand = new Command(async () =>
        {
            // Every row is flagged, whether or not it changed. Nothing is written here; the rows
            // stay in the collection that was passed to Init.
            foreach (var row in EventInventoryCollection)
                row.ItWasModified2 = true;
            await NavService.GoBack();
        }));

        public async void CloseCommand()
        {
            // Closing without saving sets the global edit switch back to true, so the next Init of
            // this grid starts editable.
            Global.Default.EnableGridInventory = true;
            await NavService.GoBack();
        }
    }
}
