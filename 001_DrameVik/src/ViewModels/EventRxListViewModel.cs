/*
 * Holds a bindable list of EventNoteModel entries. Init empties Collection and then copies each
 * entry from the passed collection in order, so repeated Init calls replace the shown items
 * instead of adding to them.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Syncfusion.XForms.ListView;
using Xamarin.Essentials;
using Xamarin.Forms;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.Views;

namespace DrameVik.ViewModels
{
    public class EventRxListViewModel : BaseViewModel<ObservableCollection<EventNoteModel>>
    {
        public ObservableCollection<EventNoteModel> Collection { get; private set; }
        public EventRxListViewModel(INavService navService) : base(navService)
        {
            Collection = new ObservableCollection<EventNoteModel>();
        }

        public override async Task Init(ObservableCollection<EventNoteModel> entryCollection)
        {
            Collection.Clear();
            foreach (EventNoteModel entry in entryCollection)
            {
                Collection.Add(entry);
            }
        }
    }
}
