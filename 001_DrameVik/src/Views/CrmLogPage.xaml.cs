/*
 * Code-behind for a page that loads its XAML and then clears the list view's selection whenever
 * that selection changes.
 */
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrmLogPage : ContentPage
    {
        public CrmLogPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting SelectedItem back to null on each change means no row stays selected after the
        /// selection event is raised.
        /// </summary>
        void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
        }
    }
}
