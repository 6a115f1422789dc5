/*
 * Shows an event's note list in which a swipe picks a row and tapping the revealed right image
 * removes that note from the view model's EventNoteCollection. The swipe handlers record the
 * swiped row index and its list view, the image's binding-context handler wires the tap once, and
 * Delete4 acts on that recorded state. The expander status handler swaps the toggle icon.
 */
using Expandable;
using DrameVik.ViewModels;
using DrameVik.Models;
using Realms;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditNote : ContentView
    {
        EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        /// <summary>
        /// A value of -1 means no row is swiped; it is reset when a swipe starts, so a tap during a
        /// new swipe deletes nothing.
        /// </summary>
        int itemIndex4 = -1;
        Image rightImage4;
        SfListView listView4;

        public EventEditNote()
        {
            InitializeComponent();
        }

        public EventEditNote(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }

        private void ListView4_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex4 = -1;
        }

        private void ListView4_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex4 = e.ItemIndex;
            listView4 = (SfListView)sender;
        }

        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage4 == null)
            {
                // Only the first image that gets a binding context is kept, and the tap recognizer
                // goes on its parent view.
                rightImage4 = sender as Image;
                var parent = rightImage4.Parent as View;
                parent.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(Delete4)
                });
            }

        }

        void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                _viewModel.EventNoteCollection.RemoveAt(itemIndex4);
                // Closes the open swipe without animation once the row is removed.
                listView4.ResetSwipe(false);
                try
                {
                    // Removing the last note clears the edited flag on the view model.
                    if (_viewModel.EventNoteCollection.Count == 0)
                    {
                        _viewModel.NoteItWasEdited = false;
                    }
                }
                catch { }
            }
        }

        private void ListView4_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = null;
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            // The icon follows the expanded or collapsed state of ex1.
            if(ex1.IsExpanded)
                BtnNote.Source = "minus_icon.png";
            else
                BtnNote.Source = "btnmas.png";
        }

    }
}
