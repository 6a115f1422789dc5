/*
 * Shows a list page that recolors the app's shared navigation bar and hides its back button on
 * creation.
 */
namespace DrameVik.Views {
    using Xamarin.Forms;
    
    
    public partial class ShipmentSampleListPage : ContentPage {
        
        public ShipmentSampleListPage() {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)App.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
        private void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Clearing the selection at once leaves no item highlighted after a tap.
            listview1.SelectedItem = null;
        }
    }
}
