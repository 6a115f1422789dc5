/*
 * Builds its XAML-defined view and closes the topmost popup when its button is clicked.
 */
using Rg.Plugins.Popup.Services;

namespace DrameVik.Views
{
    public partial class EventNotesListPage
    {
        public EventNotesListPage()
        {
            InitializeComponent();
        }

        private async void Button_OnClicked(object sender, System.EventArgs e)
        {
            // Removes the top popup from the popup stack, not from regular page navigation.
            await PopupNavigation.PopAsync();
        }
    }
}
