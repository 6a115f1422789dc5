/*
 * Home page for visits, with its view model taken from BindingContext. Each appearance reloads
 * sync information, and tapping a row runs the model's select command with that row's customer
 * type.
 */
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    /// <summary>
    /// The visits tab (EventsPageModel): today's registered and pending visits per customer type.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventHomeBoardPage : ContentPage
    {
        /// <summary>
        /// This is null until an EventsPageModel is set as BindingContext, which is why each use
        /// goes through ?.
        /// </summary>
        EventsPageModel _viewModel => BindingContext as EventsPageModel;

        public EventHomeBoardPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel?.LoadSyncInfo();
        }

        void Items_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            _viewModel?.SelectItemCommand.Execute((e.ItemData as Models.HomeEventModel)?.CustomerType);
        }
    }
}
