/*
 * Shows a list of visits passed in as a collection and, once one is picked, closes the popup and
 * navigates to a page chosen by that visit's status.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Popup with a customer's visits; choosing a registered or not-visited one opens its detail,
    /// a pending one its preview.
    /// </summary>
    public class EventHistoryViewModel : BaseViewModel<ObservableCollection<EventModel>>
    {
        private EventModel _selectedItem;

        public EventHistoryViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
            Items = new ObservableCollection<EventModel>();
        }

        public ObservableCollection<EventModel> Items { get; private set; }

        public override Task Init(ObservableCollection<EventModel> parameter)
        {
            // A null parameter becomes an empty list; Items is replaced rather than filled, hence
            // the explicit notification.
            Items = parameter ?? new ObservableCollection<EventModel>();
            OnPropertyChanged(nameof(Items));
            // Clears the shared global busy flag once the list is in place.
            Global.Default.isbusyAction = false;
            return Task.CompletedTask;
        }

        public EventModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged();
                // Setting the selection to null only notifies and does not navigate.
                if (value != null)
                    OpenEvent(value);
            }
        }

        private async void OpenEvent(EventModel item)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            // Only DONE and NVIS go to the details page; any other status, null included, goes to
            // the preview.
            if (item.Status == "DONE" || item.Status == "NVIS")
                await NavService.NavigateTo<EventDetailsViewModel, EventModel>(item);
            else
                await NavService.NavigateTo<EventPreviewViewModel, EventModel>(item);
        }
    }
}
