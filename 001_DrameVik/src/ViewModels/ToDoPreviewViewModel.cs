using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// An assigned to-do, to be reported as done or as not completed.
    /// </summary>
    public class ToDoPreviewViewModel : BaseViewModel<ToDoModel>
    {
        private Command _DoneCommand;
        private Command _NotCompletedCommand;

        public ToDoModel SelectedItem { get; private set; }

        public ToDoPreviewViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        public override async Task Init(ToDoModel toDo)
        {
            // The private setter sends no notice, so the change is raised by hand.
            SelectedItem = toDo;
            OnPropertyChanged(nameof(SelectedItem));
        }

        public Command DoneCommand => _DoneCommand
            ?? (_DoneCommand = new Command(async () =>
            {
                await NavService.NavigateTo<ToDoEditViewModel, ToDoModel, string>(SelectedItem, "DONE");
            }));

        public Command NotCompletedCommand => _NotCompletedCommand
            ?? (_NotCompletedCommand = new Command(async () =>
            {
                await NavService.NavigateTo<ToDoEditViewModel, ToDoModel, string>(SelectedItem, "NCOM");
            }));
    }
}
