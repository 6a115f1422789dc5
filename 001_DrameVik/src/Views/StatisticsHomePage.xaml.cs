/*
 * Builds the statistics home page after tinting the app's main navigation bar with a resource
 * color and hiding this page's back button.
 */
using Xamarin.Forms;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfDataGrid.XForms;
using Rg.Plugins.Popup.Extensions;
using DrameVik.ViewModels;

namespace DrameVik.Views
{
    public partial class StatisticsHomePage : ContentPage
    {
        /// <summary>
        /// Requires the running application to be App and to define the "KangarooGray" resource.
        /// </summary>
        public StatisticsHomePage()
        {
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Xamarin.Forms.Color)App.Current.Resources["KangarooGray"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
    }
}
