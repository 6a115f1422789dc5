using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One system notice. Opening it marks it as read; SaveCommand marks it unread again.
    /// </summary>
    public class SystemMessageDetailViewModel : BaseViewModel<MessageModel>
    {
        private readonly IDefaultRepository _defaultRepository;
        private Command _saveCommand;

        public MessageModel SelectedItem { get; private set; }

        public SystemMessageDetailViewModel(INavService navService,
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
                _defaultRepository.SaveStatusSystemMessage(message.MessageId, true);
            }
        }

        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () =>
            {
                _defaultRepository.SaveStatusSystemMessage(SelectedItem.MessageId, false);
                await Close();
            }));

        public async void CloseCommands()
        {
            await Close();
        }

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
