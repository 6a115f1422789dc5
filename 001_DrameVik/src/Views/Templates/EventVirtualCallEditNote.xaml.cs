/*
 * Manages a notes section for a virtual-call event, working on the EventNoteCollection of the
 * EventVirtualCallViewModel found in the binding context. Swiping a row records its index and
 * list, and a tap on the swiped row's delete image removes that note. The expander expNotas is
 * resized to fit the note count after a note is validated or when closing, and its button icon
 * changes with the expanded state. Editor text is rewritten through string helpers, and a message
 * alert can appear when the text reaches 280 characters.
 */
using Acr.UserDialogs;
using FFImageLoading.Transformations;
using DrameVik.Models;
using DrameVik.ViewModels;
using Plugin.Connectivity;
using Realms;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventVirtualCallEditNote : ContentView
    {
        Image rightImage4;

        /// <summary>
        /// Index of the row whose swipe last ended, or -1 when no row is armed, in which case
        /// Delete4 does nothing.
        /// </summary>
        int itemIndex4 = -1;
        /// <summary>
        /// Allows the 280-character alert to fire; the model constructor sets it to true, and
        /// Editor_TextChanged flips it on every non-empty text change.
        /// </summary>
        public bool canmsn;
        private SfListView listView4;

        public string Mensaje { get; set; }

        EventVirtualCallViewModel _viewModel
        {
            get
            {
                return this.BindingContext as EventVirtualCallViewModel;
            }
        }
        public EventVirtualCallEditNote()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Sets the section title from the model label and arms the alert flag.
        /// </summary>
        public EventVirtualCallEditNote (CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle3.Text = model.Label;
            this.canmsn = true;
            
        }

        private void ListView4_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Clearing the index here means a tap during a new swipe cannot delete the row from
            // the previous swipe.
            itemIndex4 = -1;
        }

        private void ListView4_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            itemIndex4 = e.ItemIndex;
            // Keeps the list so that Delete4 can reset its swipe after removing the row.
            this.listView4 = (SfListView)sender;
        }

        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image that raises this event is kept, so only that image's parent
            // gets the delete tap gesture.
            if (this.rightImage4 == null)
            {
                rightImage4 = sender as Image;
                (rightImage4.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete4) });
            }
        }

        private void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                // Removes by position, so the index must still match the collection order from
                // when the swipe ended.
                _viewModel.EventNoteCollection.RemoveAt(itemIndex4);

                listView4.ResetSwipe(false);

                
                
                try
                {
                    // Once no notes are left, the view model's edited flag is cleared.
                    if (_viewModel.EventNoteCollection.Count==0)
                    {
                        _viewModel.NoteItWasEdited = false;
                    }
                }
                catch
                {
                }
                
            }
        }



        void ListView4_SelectionChanged(System.Object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = null;
        }

        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            Editor editor = sender as Editor;

            // The new value goes through two string helpers before it is written back to the
            // editor.
            editor.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();

            if (!string.IsNullOrEmpty(editor.Text) )
            {
                // Because the flag flips on each non-empty change, the length check runs on every
                // other change; at 280 characters the alert appears only if the flag was true at
                // that moment.
                if (this.canmsn)
                {

                    int count = editor.Text.Length;

                    this.Mensaje = "";
                    string message = ((App)Application.Current).ObtenerMensaje("ID0353");
                    this.Mensaje = message;


                    if (count == 280)
                    {
                        UserDialogs.Instance.AlertAsync(Mensaje);
                    }
                    this.canmsn = false;
                }
                else
                {
                    this.canmsn = true;
                }
             
            }
        }

       public void ClickAdd(object o, EventArgs arg)
        {
            expNotas.SecondaryViewHeightRequest = 380;
            expNotas.ForceUpdateSize();
        }

        public void ClickCloseG(object o, EventArgs arg)
        {

            // The expander is resized only when the view model accepts the note.
            if (_viewModel.ValidateNoteG())
            {


                var c = _viewModel.EventNoteCollection.Count();

                // The height is 100 per note plus 30, capped at 270 from three notes up, and 30
                // when there are no notes; for example, 2 notes give 230 and 5 give 270.
                expNotas.SecondaryViewHeightRequest = c > 0 ? c < 3 ? (c * 100 + 30) : 270 : 30;

                expNotas.ForceUpdateSize();
            }
        }

        public void ClickCloseC (object o, EventArgs arg)
        {
            var c = _viewModel.EventNoteCollection.Count();

            expNotas.SecondaryViewHeightRequest = c > 0 ? c < 3 ? (c * 100 + 30) : 270 : 30;
            expNotas.ForceUpdateSize();
        }



        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {
            // Shows the minus icon while expanded and the other icon while collapsed.
            if (expNotas.IsExpanded)
            {
                BtnNote2.Source = "minus_icon.png";
            }
            else
            {
                BtnNote2.Source = "btnmas.png";

            }
        }






    }

}
