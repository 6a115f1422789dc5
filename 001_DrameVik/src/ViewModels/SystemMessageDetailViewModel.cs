using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One system notice. Opening it marks it as read; SaveCommand marks it unread again.
    /// </summary>
    public class SystemMessageDetailViewModel : MessageDetailViewModel
    {
        public SystemMessageDetailViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IDefaultRepository defaultRepository)
            : base(navService, analyticsService, defaultRepository)
        {
        }

        protected override void SaveStatus(MessageModel message, bool read)
        {
            _defaultRepository.SaveStatusSystemMessage(message.MessageId, read);
        }

        public async void CloseCommands()
        {
            await Close();
        }
    }
}
