/*
 * Configures a note-editing view bound to a CustomerEditViewModel. When a view model arrives, it
 * applies matching CRM config rows to the labels and visibility of the type, subtype and note
 * inputs. Swiping a note-list row records its index and list. A tap on the first swipe image's
 * parent then deletes that row from NoteCollection. The close handlers resize the note list to fit
 * its item count.
 */
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DrameVik.Views.Templates
{
    public partial class CustomerNoteEdit : ContentView
    {
        /// <summary>
        /// Null whenever the binding context is not a CustomerEditViewModel; setNotes, Delete4 and
        /// the close handlers assume it is set.
        /// </summary>
        private CustomerEditViewModel _viewModel => BindingContext as CustomerEditViewModel;
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;
            setNotes();
        }
        private int itemIndex4 = -1;
        public CustomerNoteEdit()
        {
            InitializeComponent();
        }
        public CustomerNoteEdit(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
            // If no view model is bound yet, the config is applied later by
            // OnBindingContextChanged.
            if (_viewModel != null)
            {
                setNotes();
            }
        }
        public void setNotes()
        {
            // Applies only CSNOTE rows of type FILD for the session's SalesForceId and the current
            // or ALL customer type; if several rows name one field, the last one wins.
            foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmSection == "CSNOTE" && s.CrmType == "FILD" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == Global.Default.CustomerType || s.CustomerType == "ALL")).ToList())
            {
                switch (item.CrmField)
                {
                    case "TYPE":
                        Type.Title = item.Label;
                        // In edit mode the row's Visible flag decides; otherwise the field shows
                        // only when CustomerRegistration is true.
                        Type.IsVisible = _viewModel.IsEdit ? (bool)item.Visible : item.CustomerRegistration == true;
                        break;
                    case "STPE":
                        SubType.Title = item.Label;
                        SubType.IsVisible = _viewModel.IsEdit ? (bool)item.Visible : item.CustomerRegistration == true;
                        break;
                    case "NOTE":
                        Note.Placeholder = item.Label;
                        break;
                    default:
                        break;
                }
            }

            // A visible subtype forces its type to be visible too.
            if (!Type.IsVisible && SubType.IsVisible)
            {
                Type.IsVisible = true;
                SubType.IsVisible = true;
            }
        }
        private void ListView4_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Until the swipe ends, Delete4 sees -1 and removes nothing.
            itemIndex4 = -1;
        }
        private void ListView4_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // Delete4 uses this index and list.
            itemIndex4 = e.ItemIndex;
            this.listView4 = (SfListView)sender;
        }

        private Image rightImage4;
        private SfListView listView4;
        void rightImage4_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image to get a binding context adds a tap recognizer to its parent;
            // later images are ignored.
            if (rightImage4 is null)
            {
                rightImage4 = sender as Image;
                var swipeParent = (rightImage4.Parent) as View;
                swipeParent.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete4) });
            }
        }
        void Delete4()
        {
            if (itemIndex4 >= 0)
            {
                // Removes the row at the last finished swipe's index, then closes the swipe
                // without animation.
                _viewModel.NoteCollection.RemoveAt(itemIndex4);
                this.listView4.ResetSwipe(false);
            }
        }

        /// <summary>
        /// Selection is cleared at once, so rows never stay selected.
        /// </summary>
        private void ListView4_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
        }

        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Editor).Text = Extend.ToUpperOrOriginal(Extend.ToCleanString(e.NewTextValue));
        }

        public void ClickCloseG(System.Object o, System.EventArgs arg)
        {
            // Resizes only when ValidateNoteG passes; ClickCloseC always resizes.
            if (_viewModel.ValidateNoteG())
            {
                var items = _viewModel.NoteCollection.Count();
                // With 0 items the height is 5, with 2 it is 205, and with 3 or more it is capped
                // at 270.
                listViewNote.HeightRequest = items > 0 ? items < 3 ? (items * 100) + 5 : 270 : 5;
            }
        }
        public void ClickCloseC(System.Object o, System.EventArgs arg)
        {
            var items = _viewModel.NoteCollection.Count();
            listViewNote.HeightRequest = items > 0 ? items < 3 ? (items * 100) + 5 : 270 : 5;
        }
    }
}
