/*
 * Holds one EventImage for display: Init passes it to a property whose setter raises a change
 * notification.
 */
using DrameVik.Models;
using DrameVik.Services;
using System.Threading.Tasks;

namespace DrameVik.ViewModels
{
    public class EventDisplayImageViewModel : BaseViewModel<EventImage>
    {
        EventImage _entry;

        public EventImage EventImage
        {
            get { return _entry; }
            set
            {
                _entry = value;
                OnPropertyChanged(nameof(EventImage));
            }
        }

        public EventDisplayImageViewModel(INavService navService, IAnalyticsService analyticsService) : base(navService, analyticsService)
        {

        }

        /// <summary>
        /// Assigns through the setter, not the field, so the notification fires.
        /// </summary>
        public override async Task Init(EventImage entry)
        {
            EventImage = entry;
        }
    }
}
