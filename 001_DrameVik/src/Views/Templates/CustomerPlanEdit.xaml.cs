/*
 * Code-behind for a Xamarin.Forms view that edits a customer's plans through a
 * CustomerEditViewModel bound as its BindingContext. Cancel clears five pickers. Swiping a row in
 * the Syncfusion list stores its index and list, and a tap on the swipe image then removes that
 * row from PlanCollection. A selection clears itself and resizes the list height to the item
 * count.
 */
using DrameVik.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPlanEdit : ContentView
    {
        /// <summary>
        /// Null when BindingContext is another type, so the handlers that use it would then throw.
        /// </summary>
        private CustomerEditViewModel _viewModel => BindingContext as CustomerEditViewModel;
        Syncfusion.ListView.XForms.SfListView listView4;
        Image rightImage4;

        /// <summary>
        /// -1 means no row is swiped, and Delete4 then does nothing.
        /// </summary>
        int itemIndex4 = -1;

        public CustomerPlanEdit()
        {
            InitializeComponent();
        }

        public CustomerPlanEdit(string sLabel)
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
            planpicker2.SelectedIndex = -1;
            planpicker3.SelectedIndex = -1;
            planpicker4.SelectedIndex = -1;
            planpicker5.SelectedIndex = -1;
        }

        private void ListView4_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Clearing the index here stops a tap during a new swipe from deleting the previously
            // swiped row.
            itemIndex4 = -1;
        }

        private void ListViewPlan_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // Delete4 needs both the index and the list, so both are stored when the swipe ends.
            itemIndex4 = e.ItemIndex;
            listView4 = (Syncfusion.ListView.XForms.SfListView)sender;
        }

        private void lstPlan_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
          
        }

        private void ListViewPlan_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            var listView = (Syncfusion.ListView.XForms.SfListView)sender;
            listView.SelectedItem = null;
            // For example, 2 plans give 2*90+10 = 190 and 3 give 280, while 4 or more are capped
            // at 300.
            _viewModel.Heightplan = _viewModel.PlanCollection.Count < 4 ? (_viewModel.PlanCollection.Count * 90) + 10 : 300;
        }

        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image reached here gets the tap recognizer on its parent, because
            // later calls find rightImage4 already set.
            if (rightImage4 == null)
            {
                rightImage4 = sender as Image;
                (rightImage4.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(Delete4) });
            }
        }
        private void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                _viewModel.PlanCollection.RemoveAt(itemIndex4);
                // Closes the open swipe after the row is removed.
                listView4.ResetSwipe(false);
            }
        }
    }
}
