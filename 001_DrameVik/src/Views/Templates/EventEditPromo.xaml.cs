/*
 * Shows an event's products in an expandable panel and lets the user swipe a row to open or delete
 * that product, or drag rows to reorder them. The swipe handlers record the swiped row's index and
 * the list that raised the swipe. Tap gestures on the swipe images then act on that row in the
 * view model's EventProductCollection. So a swipe must end before a tap can act on a row. Binding
 * context changes set the list height from the item count, and expanding or collapsing the panel
 * swaps the button icon.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditPromo : ContentView
    {
        /// <summary>
        /// Null when the binding context is not an EventEditViewModel; only OnBindingContextChanged
        /// checks for that.
        /// </summary>
        private EventEditViewModel _viewModel => BindingContext as EventEditViewModel;
        private Image leftImage;
        private Image rightImage;
        private SfListView listView;
        /// <summary>
        /// -1 means no row is swiped: SwipeStarted resets it and SwipeEnded sets it.
        /// </summary>
        private int itemIndex = -1;

        public EventEditPromo()
        {
            InitializeComponent();
        }

        public EventEditPromo(CrmConfigModel model, string ctype, string aud)
        {
            InitializeComponent();

            lblTitle.Text = model.Label;
            var list = expandableView1.SecondaryView.FindByName<Syncfusion.ListView.XForms.SfListView>("listView1");
            // Makes drag-and-drop reorder the bound collection itself, not only the displayed
            // rows.
            list.DragDropController.UpdateSource = true;
        }

        void ListView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex = -1;
        }

        /// <summary>
        /// Looks up the swiped product and navigates with its ProductId, then closes the swipe
        /// whether or not a row was found.
        /// </summary>
        async Task GoToAction()
        {
            if (itemIndex >= 0)
            {
                var item = _viewModel.EventProductCollection[itemIndex];

                Console.WriteLine("Productos Encontrados: " + item);

                if (item != null)
                {
                    await _viewModel.NavigateToPromoHelper(item.ProductId);
                }
            }
            listView.ResetSwipe();
        }

        /// <summary>
        /// With no swiped row this does nothing, and the swipe stays open.
        /// </summary>
        void Delete()
        {
            if (itemIndex >= 0)
            {
                _viewModel.EventProductCollection.RemoveAt(itemIndex);
                listView.ResetSwipe();
                _viewModel.PromoItWasEdited = true;
            }
        }

        void ListView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex = e.ItemIndex;
            this.listView = (SfListView)sender;
        }

        void leftImage_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image that raises this event gets the tap recognizer, because once
            // leftImage is set later calls are skipped.
            if (leftImage == null)
            {
                leftImage = sender as Image;
                (leftImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () => await this.GoToAction()),
                });
            }
        }

        /// <summary>
        /// Like the left image, only the first image gets its tap recognizer, which deletes the
        /// swiped row.
        /// </summary>
        void rightImage_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage == null)
            {
                rightImage = sender as Image;

                (rightImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(this.Delete)
                });
            }
        }

        void ListView_ItemDragging(object sender, Syncfusion.ListView.XForms.ItemDraggingEventArgs e)
        {
            // Only a drop counts as an edit; the product at OldIndex is flagged as modified.
            if (e.Action == Syncfusion.ListView.XForms.DragAction.Drop)
            {
                _viewModel.PromoItWasEdited = true;
                _viewModel.EventProductCollection[e.OldIndex].ItWasModified = true;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;

            // The list is 75 units per row, so 4 products give a height of 300, and an empty list
            // gets a fixed 150.
            int contador = _viewModel.EventProductCollection.Count();

            if (contador > 0)
            {
                int size = contador * 75;
                var list = ((Syncfusion.ListView.XForms.SfListView)this.expandableView1.SecondaryView.FindByName("listView1"));
                list.HeightRequest = size;
            }
            else
            {
                var list = ((Syncfusion.ListView.XForms.SfListView)this.expandableView1.SecondaryView.FindByName("listView1"));
                list.HeightRequest = 150;

            }
        }
        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {
            // Reads the panel state after the change, so the icon matches the panel's new state.
            if (expandableView1.IsExpanded)
            {
                BtnProm.Source = "minus_icon.png";
            }
            else
            {
                BtnProm.Source = "btnmas.png";
            }
        }
    }
}
