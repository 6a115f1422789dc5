/*
 * Lets a user edit a customer's schedule: it clears four schedule pickers on cancel, sets the view
 * model's list height when the selection changes, and deletes a swiped row. The swipe handlers
 * record which row and which list view were swiped. A tap on the swipe image's parent then removes
 * that row from the view model's collection and closes the swipe.
 */
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerScheduleEdit : ContentView
    {
        Image rightImage5;
        SfListView listView5;
        /// <summary>
        /// A value of -1 means no swiped row, and Delete5 does nothing while it holds that value.
        /// </summary>
        int itemIndex5 = -1;
        /// <summary>
        /// This is null when the binding context is not a CustomerEditViewModel.
        /// </summary>
        private ViewModels.CustomerEditViewModel _viewModel { get => this.BindingContext as ViewModels.CustomerEditViewModel; }

        public CustomerScheduleEdit()
        {
            InitializeComponent();
        }

        public CustomerScheduleEdit(string sLabel)
        {
            InitializeComponent();
            lblTitle.Text = sLabel;
        }

        private void ListView5_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Cleared when a swipe starts, so a tap during an unfinished swipe removes nothing.
            itemIndex5 = -1;
        }
        void ScheduleHandle_Clicked(System.Object sender, System.EventArgs e)
        {

        }
        void ScheduleCancelHandle_Clicked(System.Object sender, System.EventArgs e)
        {
            schedulepicker1.SelectedIndex = -1;
            schedulepicker2.SelectedIndex = -1;
            schedulepicker3.SelectedIndex = -1;
            schedulepicker4.SelectedIndex = -1;
        }

        private void ListViewSchedule_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex5 = e.ItemIndex;
            listView5 = (SfListView)sender;
        }

        private void ListViewSchedule_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            var listView = (SfListView)sender;
            listView.SelectedItem = null;
            // For example, 2 items give 2*80+20 = 180, and 4 or more items are capped at 300.
            _viewModel.heightSchedule = _viewModel.ScheduleCollection.Count < 4 ? (_viewModel.ScheduleCollection.Count * 80) + 20 : 300;
        }

        private void rightImage5_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image whose binding context changes gets the tap recognizer, and it
            // is attached to the image's parent view.
            if (rightImage5 == null)
            {
                rightImage5 = sender as Image;
                (rightImage5.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(Delete5)
                });
            }
        }

        private void Delete5()
        {
            if (itemIndex5 >= 0)
            {
                // Uses the index and list view stored by SwipeEnded, so it relies on that handler
                // having run first.
                _viewModel.ScheduleCollection.RemoveAt(itemIndex5);
                listView5.ResetSwipe(false);
            }
        }
    }
}
