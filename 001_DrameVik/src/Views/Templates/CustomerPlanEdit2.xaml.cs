/*
 * Lets the user edit a customer's plans. Cancel clears four pickers, and selecting a list row
 * leaves no row selected. A finished swipe records the row index and its list; tapping the swipe
 * image then removes that row from the view model's PlanCollection and closes the swipe.
 */
using DrameVik.ViewModels;
using System;
using System.ComponentModel;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPlanEdit2 : ContentView
    {
        private CustomerEditViewModel _viewModel => BindingContext as CustomerEditViewModel;

        Image rightImage4;
        SfListView listView4;
        /// <summary>
        /// A value of -1 means no swiped row is recorded, and Delete4 removes nothing while it
        /// holds.
        /// </summary>
        int itemIndex4 = -1;
        public CustomerPlanEdit2()
        {
            InitializeComponent();

        }
        public CustomerPlanEdit2(string sLabel)
        {
            InitializeComponent();
            lblTitle.Text = sLabel;
        }

        private void PlanHandle_Clicked(object sender, EventArgs e)
        {
        }
        private void PlanCancelHandle_Clicked(object sender, EventArgs e)
        {
            planpicker1.SelectedIndex = -1;
            planpicker3.SelectedIndex = -1;
            planpicker4.SelectedIndex = -1;
            planpicker5.SelectedIndex = -1;
        }
        private void ListView4_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Clearing the index here means a tap during a new swipe cannot delete the row from
            // the previous swipe.
            itemIndex4 = -1;
        }
        private void ListViewPlan_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex4 = e.ItemIndex;
            listView4 = (SfListView)sender;
        }
        private void lstPlan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        private void ListViewPlan_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            SfListView listView = (SfListView)sender;
            // Setting SelectedItem back to null right after a selection leaves no row highlighted.
            listView.SelectedItem = null;
        }
        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image seen is stored and wired, so the tap command is added to its
            // parent view just once.
            if (this.rightImage4 == null)
            {
                rightImage4 = sender as Image;
                (this.rightImage4.Parent as View).GestureRecognizers.Add(
                    new TapGestureRecognizer() { Command = new Xamarin.Forms.Command(Delete4) }
                    );
            }
        }
        private void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                _viewModel.PlanCollection.RemoveAt(itemIndex4);
                // The list used here is the one recorded when the swipe ended.
                listView4.ResetSwipe(false);
            }
        }
    }
}
