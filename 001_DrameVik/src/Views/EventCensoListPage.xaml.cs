using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventCensoListPage : PopupPage
    {
        public EventCensoListPage()
        {
            // Builds the controls declared in the compiled XAML; it must run before any of them,
            // or the button wired to the handler below, are used.
            InitializeComponent();
        }
        
        async void Button_OnClicked(object sender, EventArgs e)
        {
            // Removes the topmost popup from the popup stack with animation, which closes this
            // page while it is the one on top.
            await PopupNavigation.PopAsync(true);
        }
    }
}
