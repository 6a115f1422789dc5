/*
 * Lists the inventory rows of a visit that a caller hands in, and opens a detail page for the row
 * the user picks. Init has to run first. It stores the title that every detail page receives, and
 * it builds the name-search list from the rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Products of the visit's inventory capture; choosing one opens its detail, and the list shows
    /// which were captured. The rows are the visit's own objects, so the captures reach the visit.
    /// </summary>
    public class EventInventoryListViewModel : BaseViewModel<ObservableCollection<EventInventoryModel>, string>
    {
        private EventInventoryModel _selectedItem;
        private UserCatalogInfo _selectedFilter;

        public EventInventoryListViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
            // Empty collections keep the bindings non-null until Init replaces them.
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            FilterCollection = new List<UserCatalogInfo>();
        }

        public string Title { get; private set; }
        public ObservableCollection<EventInventoryModel> EventInventoryCollection { get; private set; }

        /// <summary>
        /// Products to search by name.
        /// </summary>
        public List<UserCatalogInfo> FilterCollection { get; private set; }

        public UserCatalogInfo SelectedFilter
        {
            get => _selectedFilter;
            set
            {
                _selectedFilter = value;
                OnPropertyChanged();
            }
        }

        public override Task Init(ObservableCollection<EventInventoryModel> collection, string title)
        {
            Title = title;
            // A null collection becomes an empty one, so the Select below and the page never see
            // null.
            EventInventoryCollection = collection ?? new ObservableCollection<EventInventoryModel>();
            // Each row gives one search entry, with its ProductId as text for Code and its
            // ProductDescription, in row order. Rows for the same product give duplicate entries.
            FilterCollection = EventInventoryCollection.Select(s => new UserCatalogInfo { Code = s.ProductId.ToString(), Description = s.ProductDescription }).ToList();
            // These three properties have private setters that raise no notification, so the
            // change is raised here by hand.
            OnPropertyChanged(nameof(Title));
            OnPropertyChanged(nameof(EventInventoryCollection));
            OnPropertyChanged(nameof(FilterCollection));
            return Task.CompletedTask;
        }

        public EventInventoryModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged();
                // A null selection only notifies. Any row opens the detail page with that row and
                // this list's title.
                if (value != null)
                    NavService.NavigateTo<EventInventoryDetailViewModel, EventInventoryModel, string>(value, Title);
            }
        }

        public async void CloseCommand()
        {
            await NavService.GoBack();
        }
    }
}
