/*
 * Keeps one observable list of event records, created in the constructor, which Init refills from
 * a passed collection before clearing a shared busy flag.
 */
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Services;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace DrameVik.ViewModels
{
    public class EventCensoListViewModel : BaseViewModel<ObservableCollection<EventCensoModel>>
    {
        public ObservableCollection<EventCensoModel> Collection { get; private set; }
        public EventCensoListViewModel(INavService navService) : base(navService)
        {
            Collection = new ObservableCollection<EventCensoModel>();
        }

        public override async Task Init(ObservableCollection<EventCensoModel> entryCollection)
        {
            // Refilling the same instance, rather than replacing it, lets bound views receive
            // change notifications for each item.
            Collection.Clear();
            foreach (var item in entryCollection)
            {
                Collection.Add(item);
            }
            Global.Default.isbusyAction = false;
        }
    }
}
