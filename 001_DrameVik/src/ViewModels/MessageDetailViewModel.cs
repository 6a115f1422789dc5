using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One message from the server. Opening it marks it as read, which is uploaded on the next
    /// sync; SaveCommand marks it unread again.
    /// </summary>
    public class MessageDetailViewModel : BaseViewModel<MessageModel>
    {
        protected readonly IDefaultRepository _defaultRepository;
        private Command _saveCommand;
        private Command _CloseCommand;

        public MessageModel SelectedItem { get; private set; }

        public MessageDetailViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
        }

        public override async Task Init(MessageModel message)
        {
            SelectedItem = message;
            OnPropertyChanged(nameof(SelectedItem));
            if (message != null && message.ReadDate == null)
            {
                SaveStatus(message, true);
            }
        }

        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () =>
            {
                SaveStatus(SelectedItem, false);
                await Close();
            }));

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () => await Close()));

        protected virtual void SaveStatus(MessageModel message, bool read)
        {
            _defaultRepository.SaveStatusMessage(message.ID, read);
        }

        /// <summary>
        /// Goes back and reloads the list so the read state shows.
        /// </summary>
        protected async Task Close()
        {
            var list = NavService.GetLastViewModel() as MessageListViewModel;
            await NavService.GoBack();
            list?.LoadData();
        }
    }
}
