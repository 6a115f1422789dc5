/*
 * Shows an event's product list in an expandable section and lets the user act on items by
 * swiping. When a swipe ends, the item index and list view are recorded. Tapping the parent of the
 * left swipe image navigates to that product's promo helper, and tapping the parent of the right
 * one removes the item. Each tap recognizer is attached the first time that image gets a binding
 * context. Deleting or dropping a dragged item marks the view model as edited, and the list height
 * follows the item count.
 */
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditPromo2 : ContentView
    {
        /// <summary>
        /// Read from the binding context on each access, so it is null until an EventEditViewModel
        /// is set.
        /// </summary>
        private EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        private Image leftImage;
        private Image rightImage;
        /// <summary>
        /// -1 means no swiped item: SwipeStarted clears it and SwipeEnded sets it, so tap actions
        /// only act after a swipe has finished.
        /// </summary>
        private int itemIndex = -1;

        /// <summary>
        /// Set only in SwipeEnded, so GoToAction and Delete need a finished swipe before they call
        /// ResetSwipe on it.
        /// </summary>
        Syncfusion.ListView.XForms.SfListView listView;

        public EventEditPromo2()
        {
            InitializeComponent();
        }

        public EventEditPromo2(CrmConfigModel model)
        {
            InitializeComponent();
            this.lblTitle.Text = model.Label;
        }

        private void ListView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Clearing here stops a tap during a new swipe from acting on the previously swiped
            // item.
            itemIndex = -1;
        }

        private async Task GoToAction()
        {
            if (itemIndex >= 0)
            {
                EventProductModel selProduct = _viewModel.EventProductCollection[itemIndex];
                if (selProduct != null)
                {
                    await _viewModel.NavigateToPromoHelper(selProduct.ProductId);
                }
                
            }
            // The swipe is reset even when there is no valid index or the product is null.
            listView.ResetSwipe(false);
        }

        private void Delete()
        {
            if (itemIndex >= 0)
            {
                _viewModel.EventProductCollection.RemoveAt(itemIndex);
                listView.ResetSwipe(false);
                this._viewModel.PromoItWasEdited = true;

                // After a removal, each remaining product gets sequence 0 and its modified flag
                // cleared.
                foreach (var product in _viewModel.EventProductCollection)
                {
                    product.Sequence = 0;
                    product.ItWasModified = false;
                }
            }
        }

        private void ListView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex = e.ItemIndex;
            listView = (Syncfusion.ListView.XForms.SfListView)sender;
        }

        private void leftImage_BindingContextChanged(object sender, EventArgs e)
        {
            if (leftImage == null)
            {
                // The null check means only the first image to get a binding context is hooked, so
                // later changes add no extra recognizers.
                leftImage = sender as Image;
                (leftImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        await GoToAction();
                    })
                });
            }
        }

        private void rightImage_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage == null)
            {
                rightImage = sender as Image;
                (rightImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        Delete();
                    })
                });
            }
        }

        private void ListView_ItemDragging(object sender, ItemDraggingEventArgs e)
        {
            if (e.Action == DragAction.Drop)
            {
                this._viewModel.PromoItWasEdited = true;
                // OldIndex flags the item by its position before the drop.
                this._viewModel.EventProductCollection[e.OldIndex].ItWasModified = true;
            }
        }

        private void listView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ((Syncfusion.ListView.XForms.SfListView)sender).SelectedItem = null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;
            // For example, 4 products give a height of 4 × 75 = 300, and an empty list gets 150.
            var count = _viewModel.EventProductCollection.Count();
            if(count > 0)
            {
                ((SfListView)this.expandableView2.SecondaryView.FindByName("listView2")).HeightRequest = count * 75;
            }
            else
            {
                ((SfListView)this.expandableView2.SecondaryView.FindByName("listView2")).HeightRequest = 150;
            }
        }

        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {
            if (this.expandableView2.IsExpanded)
            {
                this.BtnProm2.Source = "minus_icon.png";
            }
            else
            {
                this.BtnProm2.Source = "btnmas.png";
            }
        }
    }
}
