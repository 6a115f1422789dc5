/*
 * Shows an expandable list of clarification notes bound to an event details view model, where the
 * user can add, delete and close notes. The swipe handlers record which row was swiped. A tap on
 * that row's image then removes the row from the view model's collection and marks the notes as
 * modified. The add, close and selection handlers resize the expander's secondary view, and each
 * resize is followed by ForceUpdateSize. The expander's state sets the add button's icon.
 */
using Syncfusion.XForms.Buttons;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using Expandable;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditNoteClarification : ContentView
    {
        private Image rightImage4;
        /// <summary>
        /// Reads BindingContext on each access, so the handlers that use it depend on the view
        /// model already being assigned.
        /// </summary>
        private ViewModels.EventDetailsViewModel _viewModel
        {
            get { return BindingContext as ViewModels.EventDetailsViewModel; }
        }
        private Syncfusion.ListView.XForms.SfListView listView4;
        /// <summary>
        /// -1 means no swiped row, and Delete4 does nothing while it holds this value.
        /// </summary>
        private int itemIndex4 = -1;
        public EventEditNoteClarification()
        {
            InitializeComponent();
        }

        public EventEditNoteClarification(CrmConfigModel model, int note)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
            // Allows 30 for the header plus 100 per note, so a note value of 2 gives 230.
            expNotas1.SecondaryViewHeightRequest = (30 + (note * 100));
            expNotas1.ForceUpdateSize();
            bool useMayusRule = Global.Default.Sesion.TextInputUpperCaseRule;
        }
        private void ListView4_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Clears the index when a swipe begins, so the index of a previous swipe is not used
            // during this one.
            itemIndex4 = -1;
        }

        private void ListView4_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            itemIndex4 = e.ItemIndex;
            listView4 = (Syncfusion.ListView.XForms.SfListView)sender;
        }

        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image that raises this event gets the tap recognizer on its parent;
            // on later calls the field is already set and this block is skipped.
            if (rightImage4 == null)
            {
                rightImage4 = sender as Image;
                var parent = rightImage4.Parent as View;
                parent.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(Delete4)
                });
            }
        }

        private void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                _viewModel.EventNoteClarificationCollection.RemoveAt(itemIndex4);
                listView4.ResetSwipe(false);
                _viewModel.NoteItWasModified = true;
            }
        }

        private void ListView4_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            var listView = (Syncfusion.ListView.XForms.SfListView)sender;
            listView.SelectedItem = null;
            expNotas1.SecondaryViewHeightRequest = 300;
            expNotas1.ForceUpdateSize();
        }

        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            var editor = sender as Editor;
            editor.Text = (e.NewTextValue.ToCleanString()).ToUpperOrOriginal();
        }

        public void ClickAdd(object o, EventArgs arg)
        {
            int a = 200;
            // Each visible field adds 62, so the height is 324 when both are visible.
            a = _viewModel.TVisible ? a + 62 : a;
            a = _viewModel.STVisible ? a + 62 : a;
            expNotas1.SecondaryViewHeightRequest = a;
            expNotas1.ForceUpdateSize();
        }
        public void ClickCloseG(object o, EventArgs arg)
        {
            if (_viewModel.ValidateNoteG())
            {
                var c = _viewModel.EventNoteClarificationCollection.Count();
                // Resizes only when ValidateNoteG passes: 30 with no notes, 130 or 230 for one or
                // two notes, and 270 from three notes on.
                expNotas1.SecondaryViewHeightRequest = c > 0 ? c < 3 ? (c * 100) + 30 : 270 : 30;
                expNotas1.ForceUpdateSize();
            }
        }
        public void ClickCloseC(object o, EventArgs arg)
        {
            var c = _viewModel.EventNoteClarificationCollection.Count();
            // Uses the same sizing as ClickCloseG, without the validation step.
            expNotas1.SecondaryViewHeightRequest = c > 0 ? c<3 ? (c*100) + 30 : 270 : 30;
            expNotas1.ForceUpdateSize();
        }
        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (expNotas1.IsExpanded)
            {
                btnnewnote.Source = "minus_icon.png";
            }
            else
            {
                btnnewnote.Source = "btnmas.png";
            }
        }

    }
}
