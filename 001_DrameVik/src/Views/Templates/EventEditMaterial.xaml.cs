/*
 * Backs the material section of an event editor and works against an EventEditViewModel taken from
 * the BindingContext. Swipe events record which row of the materials list was swiped. A tap on the
 * parent of the row's right image then removes that row from the view model's material collection.
 * When the event is in progress and its selected item already has a signature, an alert is shown
 * instead of removing the row. A stepper writes quantity changes back to the bound material. On
 * each binding context change the inner list is sized from the item count and the expander is
 * collapsed.
 */
using Syncfusion.XForms.Buttons;
using System;
using System.Linq;
using Expandable;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditMaterial : ContentView
    {
        /// <summary>
        /// Only the first image whose binding context changes is stored here and given the delete
        /// tap command.
        /// </summary>
        private Image rightImage3 = null;
        Syncfusion.ListView.XForms.SfListView listView3;
        public string Mensaje { get; set; }

        DrameVik.ViewModels.EventEditViewModel _viewModel => BindingContext as DrameVik.ViewModels.EventEditViewModel;

        /// <summary>
        /// A value of -1 means no swipe has completed, so Delete3 does nothing. It is reset when a
        /// swipe starts, so a tap during a new swipe cannot remove the row from the previous swipe.
        /// </summary>
        int itemIndex3 = -1;
        public EventEditMaterial()
        {
            InitializeComponent();                     
        }
        public EventEditMaterial(DrameVik.Models.CrmConfigModel model, string ctype, string aud)
        {
            InitializeComponent();
            this.lblTitle.Text = model.Label;
        }
        private double svheight3
        {
            get { return (double)this.expMaterialProm.SecondaryViewHeightRequest; }
            set { this.expMaterialProm.SecondaryViewHeightRequest = (double)value; }
        }
        public void additem()
        {
            // Each call makes the expander's secondary view 70 units taller.
            this.svheight3 = this.svheight3 + 70;
        }
        private void ListView3_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            itemIndex3 = -1;               
        }
        private void ListView3_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            itemIndex3 = e.ItemIndex;
            listView3 = (Syncfusion.ListView.XForms.SfListView)sender;
        }
        private void rightImage3_BindingContextChanged(object sender, EventArgs e)
        {
            // This guard stops later bindings from adding more tap recognizers.
            if (rightImage3 != null) return;
            rightImage3 = sender as Image;

            (rightImage3.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(Delete3)
            });
        }
        void Delete3()
        {
            if (itemIndex3 >= 0)
            {                
                // When the event is not in progress, removal is always allowed and the view model
                // is flagged as edited.
                if (!_viewModel.InProgressEvent) {
                    _viewModel.EventMaterialCollection.RemoveAt(itemIndex3);
                    listView3.ResetSwipe(false);
                    _viewModel.MaterialItWasEdited = true;
                    return;
                }

                // When the event is in progress, a row is removed only while the selected item has
                // no signature, and this path does not set the edited flag.
                if (_viewModel.SelectedItem.Signature == null)
                {
                    _viewModel.EventMaterialCollection.RemoveAt(itemIndex3);
                    listView3.ResetSwipe(false);
                    return;
                }
                else
                {
                    Mensaje = "";
                    // The alert text is looked up by message ID from the App instance.
                    string texto = ((App)Xamarin.Forms.Application.Current).ObtenerMensaje("ID0340");
                    Mensaje = texto;
                    Acr.UserDialogs.UserDialogs.Instance.Alert(Mensaje, "Impotante", null);
                    listView3.ResetSwipe(false);
                }
            }
        }

        void OnStepperValueChanged3(System.Object sender, Syncfusion.SfNumericUpDown.XForms.ValueEventArgs e)
        {
            var material = ((VisualElement)sender).BindingContext as DrameVik.Models.EventMaterialModel;

            // Convert.ToInt32 rounds a fractional value to the nearest integer, so 2.6 becomes 3
            // and is compared with the stored quantity.
            if (Convert.ToInt32(e.Value) != material.Quantity)
            {
                material.Quantity = Convert.ToInt32(e.Value);
                material.ItWasModified = true;
                _viewModel.MaterialItWasEdited = true;
            }

            // The view model is flagged as edited even when the quantity did not change.
            _viewModel.MaterialItWasEdited = true;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;

            // Nothing is built unless the BindingContext is an EventEditViewModel.
            int reg = _viewModel.EventMaterialCollection.Count();
            
            // The list height is 105 units per item, so 3 items give 315. Any exception from the
            // lookup or cast in this branch is ignored.
            if (reg > 0)
            {
                try{
                    var sview = this.expMaterialProm.SecondaryView;
                    ((Syncfusion.ListView.XForms.SfListView)((Xamarin.Forms.View)this.expMaterialProm.SecondaryView).FindByName("ListViews")).HeightRequest = (double)(reg * 105);
                    this.expMaterialProm.IsExpanded = false;
                }
                catch{
                }                
            }
            else
            {
                ((Syncfusion.ListView.XForms.SfListView)((Xamarin.Forms.View)this.expMaterialProm.SecondaryView).FindByName("ListViews")).HeightRequest = 210;
                // An empty list gets a fixed height of 210 and starts collapsed.
                this.expMaterialProm.IsExpanded = false;
            }            
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {

            // The button icon follows the expander's state after it changes.
            if (expMaterialProm.IsExpanded)
            {
                BtnMat.Source = "minus_icon.png";
            }
            else
            {
                BtnMat.Source = "btnmas.png";
            }            
        }    
    }
}
