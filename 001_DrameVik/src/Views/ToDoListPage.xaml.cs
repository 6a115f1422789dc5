/*
 * Filters a to-do list by status through a segmented control, reloading the bound view model after
 * each change, and clears list selections at once. The constructor tints the app's navigation bar
 * and hides the back button before building the XAML.
 */
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class ToDoListPage : ContentPage
    {
        private ToDoListViewModel _viewModel => BindingContext as ToDoListViewModel;
        public ToDoListPage()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            // The rows are built by the compiled item template in ToDoListPage.3.
            listview1.ItemTemplate = new DataTemplate(new ToDoItemTemplate().LoadDataTemplate);
        }

        private void Handle_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // An index outside 0 to 2 leaves the filter status unchanged, but the data is still
            // reloaded below.
            switch (segmentedControl.SelectedIndex)
            {
                case 0:
                    _viewModel.FilterSearchItem.Status = "ACTV";
                    break;
                case 1:
                    _viewModel.FilterSearchItem.Status = "DONE";
                    break;
                case 2:
                    _viewModel.FilterSearchItem.Status = "NCOM";
                    break;
            }

            _viewModel.LoadData();

        }

        private void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Resetting to null leaves no row selected after a tap.
            listview1.SelectedItem = null;
        }
    }
}
