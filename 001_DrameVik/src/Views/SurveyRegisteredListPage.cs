/*
 * Clears the list view's selection each time it changes, so selected rows do not stay highlighted.
 */
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms; 
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class SurveyRegisteredListPage
    {
        /// <summary>
        /// The sender is cast directly, so this handler must only be attached to an SfListView.
        /// </summary>
        void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = null;
        }
    }
}
