using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// A to-do already reported (done or not completed), shown read-only.
    /// </summary>
    public class ToDoDetailViewModel : BaseViewModel<ToDoModel>
    {
        private Command _CloseCommand;

        public ToDoModel SelectedItem { get; private set; }

        public ToDoDetailViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        public override async Task Init(ToDoModel toDo)
        {
            SelectedItem = toDo;
            OnPropertyChanged(nameof(SelectedItem));
        }

        /// <summary>
        /// Created once and reused on every read.
        /// </summary>
        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
