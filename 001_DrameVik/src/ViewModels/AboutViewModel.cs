/*
 * View model for an about screen with two commands: one opens a fixed web address through the
 * navigation service, the other navigates back.
 */
using System;
using Xamarin.Forms;

using DrameVik.Services;
using System.Threading.Tasks;

namespace DrameVik.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        private Command _goCommand;
        private Command _CloseCommand;


        /// <summary>
        /// Init has nothing to load, so it finishes immediately.
        /// </summary>
        public override async Task Init()
        {
        }

        public Command GoCommand
        {
            get
            {
                // The null-coalescing assignment builds the command on first read and reuses it
                // after that.
                return _goCommand ??
                  (_goCommand = new Command(async () =>
                  {
                      await NavService.NavigateToUri(new Uri("http://www.vendor-site.example"));
                  }));
            }
        }

        public Command CloseCommand
        {
            get
            {
                return _CloseCommand ??
                  (_CloseCommand = new Command(async () =>
                  {
                      await NavService.GoBack();
                  }));
            }
        }
    }
}
