/*
 * Code-behind for a view that lists an event's images in a swipeable list inside an expandable
 * panel, bound to an EventEditViewModel. A finished swipe records the row and list; a tap on the
 * swipe template's image then removes that row from EventImageCollection and marks the images as
 * edited. The add, close and selection handlers resize the panel's secondary view, and each expand
 * or collapse swaps the toggle button's icon.
 */
using System;
using System.Linq;
using Expandable;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;
namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditPhoto : ContentView
    {
        /// <summary>
        /// -1 means no swiped row; it is reset when each swipe starts, so a tap during a swipe
        /// deletes nothing.
        /// </summary>
        int itemIndex5 = -1;
        SfListView listView5;
        Image rightImage5;
        /// <summary>
        /// Null when the BindingContext is not an EventEditViewModel; the handlers below use it
        /// without a check.
        /// </summary>
        EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        public EventEditPhoto()
        {
            InitializeComponent();

        }

        public EventEditPhoto(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }


        private void ListView5_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex5 = -1;
        }

        private void ListView5_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex5 = e.ItemIndex;
            listView5 = (SfListView)sender;
        }

        private void rightImage5_BindingContextChanged(object sender, EventArgs e)
        {
            // The tap recognizer is attached once, to the parent of the first image that gets a
            // binding context.
            if (rightImage5 == null)
            {
                rightImage5 = sender as Image;
                (rightImage5.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete5) });
            }
        }

        private void Delete5()
        {
            if (this.itemIndex5 >= 0)
            {
                _viewModel.EventImageCollection.RemoveAt(itemIndex5);
                // Closes the open swipe without animation; listView5 was set by the swipe that
                // chose the row.
                listView5.ResetSwipe(false);
                this._viewModel.ImageItWasEdited = true;
            }
        }

        private void ListView5_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
            // Selecting an item opens the panel at a fixed 220; ForceUpdateSize makes the expander
            // apply the new height.
            this.expImagenes.SecondaryViewHeightRequest = 220;
            this.expImagenes.ForceUpdateSize();
        }

        public void ClickAdd(object o, EventArgs arg)
        {
            this.expImagenes.SecondaryViewHeightRequest = 220;
            this.expImagenes.ForceUpdateSize();
        }

        public void ClickCloseG(object o, EventArgs arg)
        {
            if (_viewModel.CanClickColse())
            {
                var imgAct = _viewModel.EventImageCollection.Count();
                // 80 per image plus 25 for one or two images, 225 for three or more, 30 when
                // empty; two images give 185.
                this.expImagenes.SecondaryViewHeightRequest = (imgAct > 0) ? (imgAct < 3) ? (imgAct * 80) + 25 : 225 : 30;
                this.expImagenes.ForceUpdateSize();
            }
        }

        public void ClickCloseC(object o, EventArgs arg)
        {
            var imgAct = _viewModel.EventImageCollection.Count();
            this.expImagenes.SecondaryViewHeightRequest = (imgAct > 0) ? (imgAct < 3) ? (imgAct * 80) + 25 : 225 : 30;
            this.expImagenes.ForceUpdateSize();
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (expImagenes.IsExpanded)
            {
                this.BtnPhoto.Source = "minus_icon.png";
            }
            else
            {
                this.BtnPhoto.Source = "btnmas.png";
            }
        }
    }
}
