/*
 * Popup page built from compiled XAML; its button closes the popup through popup navigation.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventRxListPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public EventRxListPage()
        {
            InitializeComponent();
        }

        async void Button_OnClicked(object sender, EventArgs e)
        {
            // Removes the topmost popup, which is this page only if nothing was pushed above it.
            await PopupNavigation.PopAsync();
        }
    }
}
