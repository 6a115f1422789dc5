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
        private readonly IDefaultRepository _defaultRepository;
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
                _defaultRepository.SaveStatusMessage(message.ID, true);
            }
        }

        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () =>
            {
                _defaultRepository.SaveStatusMessage(SelectedItem.ID, false);
                await Close();
            }));

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () => await Close()));

        /// <summary>
        /// Goes back and reloads the list so the read state shows.
        /// </summary>
        private async Task Close()
        {
            var list = NavService.GetLastViewModel() as MessageListViewModel;
            await NavService.GoBack();
            list?.LoadData();
        }
    }
}
