/*
 * Lists the to-dos. LoadData copies the sort direction into FilterSearchItem, asks the repository
 * for the list with the current status and sort column, then updates Total. SortCommand changes
 * the column or the direction and reloads. A tapped item opens either the preview, when pending,
 * or the detail.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The to-dos by status (the page sets FilterSearchItem.Status: ACTV, DONE or NCOM). A
    /// pending to-do opens its preview to be reported; the others open their detail.
    /// </summary>
    public class ToDoListViewModel : BaseViewModel
    {
        private readonly ITodoRepository _todoRepository;
        private int _total;
        private ToDoModel _selectedItem;
        private Command _CloseCommand;
        private Command _sortcommand;

        public ObservableCollection<ToDoModel> Items { get; private set; }
        public ToDoModel FilterSearchItem { get; set; }

        /// <summary>
        /// Until Init, sort is by start date ascending; Init switches to descending.
        /// </summary>
        private ToDoSortEnum Sort { get; set; } = ToDoSortEnum.StartDate;
        private bool Desc { get; set; }

        public int Total
        {
            get => _total;
            set
            {
                _total = value;
                OnPropertyChanged();
            }
        }

        public ToDoListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ITodoRepository todoRepository)
            : base(navService, analyticsService)
        {
            _todoRepository = todoRepository;
            Items = new ObservableCollection<ToDoModel>();
            FilterSearchItem = new ToDoModel();
        }

        public override async Task Init()
        {
            // First load shows status ACTV, sorted descending.
            FilterSearchItem.Status = "ACTV";
            Desc = true;
            LoadData();
        }

        public void LoadData()
        {
            // Total changes only when LoadItems reports a load; otherwise it keeps its last value.
            if (LoadItems(Items, () =>
            {
                // Copied in on every load so the filter always carries the current direction.
                FilterSearchItem.Desc = Desc;
                return _todoRepository.GetToDoList(FilterSearchItem, Sort);
            }))
                Total = Items.Count;
        }

        /// <summary>
        /// Tapping the current column flips the direction; another column keeps it.
        /// </summary>
        public Command SortCommand => _sortcommand
            ?? (_sortcommand = new Command<string>(param =>
            {
                // Example: while sorted by the column numbered 2, a tap on "2" flips the
                // direction; a tap on "3" switches column and keeps the direction.
                if ((int)Sort == Extend.ToInt(param))
                {
                    Desc = !Desc;
                }
                Sort = (ToDoSortEnum)Extend.ToInt(param);
                LoadData();
            }));

        public ToDoModel SelectedItem
        {
            get => _selectedItem;
            // OpenSelected of the base decides when to act; pending to-dos go to the preview to be
            // reported, others to the read-only detail.
            set => OpenSelected(ref _selectedItem, value, t =>
            {
                if (t.IsPend)
                {
                    NavService.NavigateTo<ToDoPreviewViewModel, ToDoModel>(t);
                }
                else
                {
                    NavService.NavigateTo<ToDoDetailViewModel, ToDoModel>(t);
                }
            });
        }

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
