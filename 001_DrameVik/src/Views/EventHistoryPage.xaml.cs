/*
 * Popup page whose layout comes from compiled XAML; clicking its button removes the topmost popup
 * from the shared popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventHistoryPage : PopupPage
    {
        public EventHistoryPage()
        {
            InitializeComponent();
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // Passing true animates the removal.
            await PopupNavigation.PopAsync(true);
        }
    }
}
