/*
 * Shows a list of notes: the collection is created once, and each Init clears it and copies in the
 * items of the passed collection, so later additions or removals in the source are not reflected,
 * though the note objects themselves are shared. Init then clears the shared busy flag in
 * Global.Default.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace DrameVik.ViewModels
{
    public class EventNotesListViewModel : BaseViewModel<ObservableCollection<EventNoteModel>>
    {
        public ObservableCollection<EventNoteModel> Collection { get; private set; }

        public EventNotesListViewModel(INavService navService) : base(navService)
        {
            Collection = new ObservableCollection<EventNoteModel>();
        }

        public override async Task Init(ObservableCollection<EventNoteModel> entryCollection)
        {
            Collection.Clear();

            foreach (var item in entryCollection)
            {
                Collection.Add(item);
            }
            Global.Default.isbusyAction = false;
        }
    }
}
