/*
 * Drives a collapsible notes section for editing an event. It sizes an expander's secondary view
 * from the note count and visibility flags of the bound view model, and deletes a note when a
 * swiped row's right image is tapped. It also normalizes editor text and shows a length alert.
 * Swipe handlers record the row index and list that Delete4 later uses, and expander status
 * changes control when the height and the view model's edit flags are recomputed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Acr.UserDialogs;
using DrameVik.ViewModels;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Expandable;
using DrameVik.Models;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditNote2 : ContentView
    {
        Image rightImage4;
        SfListView listView4;

        public string Mensaje
        {
            get;
            set;
        }
        /// <summary>
        /// Null when BindingContext is another type, and every handler dereferences it without a
        /// check.
        /// </summary>
        EventEditViewModel _viewModel => this.BindingContext as EventEditViewModel;
        public bool canmsn;
        /// <summary>
        /// Counts Expanding events since the last Collapsing; only the first one (t == 1)
        /// recomputes the height and resets the edit flags.
        /// </summary>
        int t;

        public EventEditNote2()
        {
            InitializeComponent();

        }

        public EventEditNote2(CrmConfigModel model )
        {
            InitializeComponent();
            // Only this constructor enables the message check; the parameterless one leaves canmsn
            // false.
            canmsn = true;
            this.lblTitle.Text = model.Label;            
            var inpupCase = Global.Default.Sesion.TextInputUpperCaseRule;

        }

        /// <summary>
        /// -1 means no completed swipe; SwipeStarted resets it so a tap during a new swipe deletes
        /// nothing.
        /// </summary>
        int itemIndex4 = -1;
        private void ListView4_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex4 = -1;
        }
        private void ListView4_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            //Here get the itemIndex using SwipeEndedEventArgs.
            itemIndex4 = e.ItemIndex;
            // Stored so Delete4 can reset the swipe; it stays null until a swipe has ended.
            this.listView4 = (SfListView)sender;

        }
        private void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            //Initializing the RightImage and attaching the gesture once
            if (this.rightImage4 == null)
            {
                // Only the first image raising this event is kept, so the tap gesture is added to
                // a single parent view.
                this.rightImage4 = sender as Image;
                (this.rightImage4.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command((Delete4))
                });
            }
        }
        void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                // Removes by the swiped row's index, which assumes the list shows the collection
                // in its own order.
                this._viewModel.EventNoteCollection.RemoveAt(itemIndex4);
                listView4.ResetSwipe(false);
                
                try
                {
                    // Emptying the collection clears NoteItWasEdited; any exception from this step
                    // is silently ignored.
                    if (this._viewModel.EventNoteCollection.Count == 0)
                    {
                        this._viewModel.NoteItWasEdited = false;
                    }

                }
                catch (Exception)
                {
                }
            }
        }

        private void ListView4_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {            
            var listView = (SfListView)sender;
            listView.SelectedItem = null;
            this.expNotas.SecondaryViewHeightRequest = 380;
            this.expNotas.ForceUpdateSize();
        }

        void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {            
            var editor = sender as Editor;
            // Assigning Text can raise TextChanged again with the normalized value, so this
            // handler may run twice per keystroke.
            editor.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
            if (!string.IsNullOrEmpty(editor.Text))
            {
                // Each non-empty change flips canmsn, so the length check runs only on every other
                // call.
                if (this.canmsn )
                {
                    var c = editor.Text.Length;
                    Mensaje = "";
                    var titulo = ((App)Application.Current).ObtenerMensaje("ID0342");
                    Mensaje = titulo;
                    // The alert appears only at exactly 280 characters and is not awaited.
                    if (c == 280)
                    {
                        UserDialogs.Instance.AlertAsync(this.Mensaje);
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
            // Base 200 plus 62 per visible section; with all three visible the height is 386.
            var heigth = 200;
            heigth = this._viewModel.TVisible ? heigth + 62 : heigth;
            heigth = this._viewModel.STVisible ? heigth + 62 : heigth;
            heigth = this._viewModel.PVisible ? heigth + 62 : heigth;
            this.expNotas.SecondaryViewHeightRequest = heigth;
            this.expNotas.ForceUpdateSize();
        }

        public void ClickCloseG(object o, EventArgs arg)
        {
            // The height is recomputed only when ValidateNoteG passes; otherwise the panel keeps
            // its size.
            if (this._viewModel.ValidateNoteG())
            {
                var x = _viewModel.EventNoteCollection.Count();
                // Zero notes give 30, one gives 130, two give 230, and three or more are capped at
                // 270.
                this.expNotas.SecondaryViewHeightRequest = x > 0 ? x < 3 ? (x * 100) + 30 : 270 : 30;
                this.expNotas.ForceUpdateSize();
            }
        }
        public void ClickCloseC(object o, EventArgs arg)
        {
            var x = _viewModel.EventNoteCollection.Count();
            this.expNotas.SecondaryViewHeightRequest = x > 0 ? x < 3 ? (x * 100) + 30 : 270 : 30;
            this.expNotas.ForceUpdateSize();
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            var s = this.expNotas.IsExpanded;
            if (e.Status == ExpandStatus.Expanding)
            {
                t++;
                this.BtnNote2.Source = "minus_icon.png";
                if (t == 1)
                {
                    var x = _viewModel.EventNoteCollection.Count();
                    this.expNotas.SecondaryViewHeightRequest = x > 0 ? x < 3 ? (x * 100) + 30 : 270 : 30;
                    this.expNotas.ForceUpdateSize();
                    // Runs once per expansion cycle because t is reset only on Collapsing.
                    _viewModel.BeginEditNote = false;
                    _viewModel.StartEditNote = true;
                }
            }
            if (e.Status == ExpandStatus.Collapsing)
            {
                this.BtnNote2.Source = "btnmas.png";
                t = 0;
            }

        }

    }
}
