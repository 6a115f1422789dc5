/*
 * Lists server messages in Items and system notices in Items2, both loaded by LoadData with the
 * same filter and sort. LoadData clears and refills both lists and updates Total and Total2.
 * Sorting, marking as read, deleting and the bulk actions each call the repository and then
 * LoadData again. The single-row actions take an index into the lists as last loaded, so the index
 * must come from the rows currently shown. An index out of range is ignored. Picking an entry
 * opens its detail page through OpenSelected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Notices and messages. Tab 0 ("Avisos") lists the system messages (Items2), tab 1
    /// ("Mensajes") the messages received from the server (Items).
    /// </summary>
    public class MessageListViewModel : BaseViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private int _total;
        private int _total2;
        private int _indextab;
        private MessageModel _selectedItem;
        private MessageModel _selectedItem2;
        private Command _sortcommand;

        public ObservableCollection<MessageModel> Items { get; private set; }
        public ObservableCollection<MessageModel> Items2 { get; private set; }

        /// <summary>
        /// Sort and Desc persist across reloads; the list starts on MessageSortEnum.Send in
        /// descending order.
        /// </summary>
        private MessageSortEnum Sort { get; set; } = MessageSortEnum.Send;
        private bool Desc { get; set; } = true;

        public int Total
        {
            get => _total;
            set
            {
                _total = value;
                OnPropertyChanged();
            }
        }

        public int Total2
        {
            get => _total2;
            set
            {
                _total2 = value;
                OnPropertyChanged();
            }
        }

        public int indextab
        {
            get => _indextab;
            set
            {
                _indextab = value;
                OnPropertyChanged();
            }
        }

        public MessageListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
            Items = new ObservableCollection<MessageModel>();
            Items2 = new ObservableCollection<MessageModel>();
        }

        public override async Task Init()
        {
            LoadData();
        }

        public void LoadData()
        {
            // A call made while a load is in progress returns without reloading.
            if (IsBusy) return;
            IsBusy = true;
            // Both lists are cleared before the try, so a repository failure leaves them empty
            // while the totals keep their last values.
            Items.Clear();
            Items2.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                // An empty status in the filter lists read and unread entries.
                var filter = new MessageModel { Status = "", Desc = Desc };
                foreach (var item in _defaultRepository.GetAllMessages2(filter, Sort))
                {
                    Items.Add(item);
                }
                foreach (var item in _defaultRepository.GetSystemMessages(filter, Sort))
                {
                    Items2.Add(item);
                }
                Total = Items.Count;
                Total2 = Items2.Count;
            }
            catch (Exception ex)
            {
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            // These lines run after the catch as well, so the loading dialog closes and IsBusy
            // resets on failure too.
            Dialogs.HideLoading();
            IsBusy = false;
        }

        /// <summary>
        /// Tapping the current column flips the direction; another column keeps it.
        /// </summary>
        public Command SortCommand => _sortcommand
            ?? (_sortcommand = new Command<string>(param =>
            {
                // Tapping the current column, for example Send again, flips Desc. Tapping another
                // column keeps Desc and only switches Sort. The parameter is compared as an int
                // against the enum value.
                if ((int)Sort == Extend.ToInt(param))
                {
                    Desc = !Desc;
                }
                Sort = (MessageSortEnum)Extend.ToInt(param);
                LoadData();
            }));

        public MessageModel SelectedItem
        {
            get => _selectedItem;
            // Picking a server message opens MessageDetailViewModel, and picking a notice opens
            // SystemMessageDetailViewModel.
            set => OpenSelected(ref _selectedItem, value, m => NavService.NavigateTo<MessageDetailViewModel, MessageModel>(m));
        }

        public MessageModel SelectedItem2
        {
            get => _selectedItem2;
            set => OpenSelected(ref _selectedItem2, value, m => NavService.NavigateTo<SystemMessageDetailViewModel, MessageModel>(m));
        }

        /// <summary>
        /// Marks the message at the swiped row as read.
        /// </summary>
        public void SaveStatus(int index)
        {
            if (index < 0 || index >= Items.Count) return;
            // Server messages are keyed by ID and system messages by MessageId.
            _defaultRepository.SaveStatusMessage(Items[index].ID, true);
            LoadData();
        }

        public void SaveStatusSystemMessage(int index)
        {
            if (index < 0 || index >= Items2.Count) return;
            _defaultRepository.SaveStatusSystemMessage(Items2[index].MessageId, true);
            LoadData();
        }

        public void DeleteMessage(int index)
        {
            if (index < 0 || index >= Items.Count) return;
            _defaultRepository.DeleteMessage(Items[index].ID);
            LoadData();
        }

        public void DeleteSystemMessage(int index)
        {
            if (index < 0 || index >= Items2.Count) return;
            // A system notice is removed by passing it to SaveSystemMessage with true, not through
            // DeleteMessage.
            _defaultRepository.SaveSystemMessage(Items2[index], true);
            LoadData();
        }

        /// <summary>
        /// Marks every unread entry of the given tab as read.
        /// </summary>
        public void saveAllMessage(int tab)
        {
            // Tab 0 means the notices in Items2; any other value means the server messages in
            // Items.
            if (tab == 0)
            {
                // ToList takes a snapshot, and LoadData runs only once, after all entries are
                // written.
                foreach (var item in Items2.Where(m => m.ReadDate == null).ToList())
                {
                    _defaultRepository.SaveStatusSystemMessage(item.MessageId, true);
                }
            }
            else
            {
                foreach (var item in Items.Where(m => m.ReadDate == null).ToList())
                {
                    _defaultRepository.SaveStatusMessage(item.ID, true);
                }
            }
            LoadData();
        }

        /// <summary>
        /// Deletes every entry of the given tab.
        /// </summary>
        public void deleteAllMessage(int tab)
        {
            if (tab == 0)
            {
                // Every notice goes through SaveSystemMessage with true, the same call that
                // DeleteSystemMessage uses.
                foreach (var item in Items2.ToList())
                {
                    _defaultRepository.SaveSystemMessage(item, true);
                }
            }
            else
            {
                foreach (var item in Items.ToList())
                {
                    _defaultRepository.DeleteMessage(item.ID);
                }
            }
            // A single reload after the loop refreshes both tabs and their totals.
            LoadData();
        }

        public void CloseCommands()
        {
            NavService.GoBack();
        }
    }
}
