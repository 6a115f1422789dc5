/*
 * Code-behind for a compiled XAML page whose list-view selection handler clears each selection, so
 * tapped rows do not stay selected.
 */
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SurveyListPage : ContentPage
    {
        public SurveyListPage()
        {
            InitializeComponent();
        }

        private void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            // The cast throws InvalidCastException if this handler is wired to anything other than
            // an SfListView.
            SfListView sfListView = (SfListView)sender;
            sfListView.SelectedItem = null;
        }
    }
}
