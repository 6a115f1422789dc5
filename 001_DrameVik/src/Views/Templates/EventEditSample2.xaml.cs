/*
 * Shows an event's sample list, where a swiped row can be deleted by tapping an image in its swipe
 * template and quantities are changed with a stepper. The swipe handlers record the swiped row's
 * index and its list view, and the tap command later reads both to remove that row from the view
 * model's collection. While an event is in progress and the selected item has a signature, the row
 * is not removed and an alert is shown instead. Edits raise the view model's edited flag, and a
 * binding context change sizes the nested list to the sample count.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditSample2 : ContentView
    {
        #region Campos
        /// <summary>
        /// Captured from the first image whose binding context changes, so the tap gesture is
        /// attached only once.
        /// </summary>
        private Image rightImage2;
        private SfListView listView2;

        #endregion

        #region Propiedades

        public string Mensaje { get; set; }

        /// <summary>
        /// Null when the binding context is not an EventEditViewModel; only OnBindingContextChanged
        /// checks for that.
        /// </summary>
        private EventEditViewModel _viewModel
        {
            get
            {
                return this.BindingContext as EventEditViewModel;
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// -1 means no completed swipe, so a tap without one deletes nothing.
        /// </summary>
        private int itemIndex2 = -1;
        #endregion

        #region Constructores
        public EventEditSample2()
        {
            this.InitializeComponent();
        }

        public EventEditSample2(CrmConfigModel model)
        {
            this.InitializeComponent();
            this.lblTitle.Text = model.Label;
        }
        #endregion

        #region Métodos
        private void ListView2_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Cleared at each swipe start so a tap during a new swipe cannot delete the previously
            // swiped row.
            itemIndex2 = -1;
        }

        private void ListView2_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex2 = e.ItemIndex;
            // Kept so Delete2 can reset the swipe on the same list.
            listView2 = (SfListView)sender;
        }

        private void rightImage2_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage2 == null)
            {
                rightImage2 = sender as Image;

                ((rightImage2.Parent as View)).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(Delete2)
                });
            }
        }

        private void Delete2()
        {
            if (itemIndex2 >= 0)
            {
                if (!_viewModel.InProgressEvent)
                {
                    _viewModel.EventSampleCollection.RemoveAt(itemIndex2);
                    listView2.ResetSwipe(false);
                    _viewModel.SampleItWasEdited = true;
                }
                else
                {
                    // A signed event in progress blocks deletion of its samples.
                    if (_viewModel.SelectedItem.Signature == null)
                    {
                        _viewModel.EventSampleCollection.RemoveAt(itemIndex2);
                        listView2.ResetSwipe(false);
                        _viewModel.SampleItWasEdited = true;
                    }
                    else
                    {
                        Mensaje = "";
                        // The alert text is looked up by key through the application object.
                        var message = ((App)Xamarin.Forms.Application.Current).ObtenerMensaje("ID0348");
                        Mensaje = message;
                        UserDialogs.Instance.Alert(Mensaje, "Impotante", null);
                        listView2.ResetSwipe(false);
                    }
                }
            }
        }

        private void OnStepperValueChanged2(object sender, ValueChangedEventArgs e)
        {
            var viewOrder = (sender as View).BindingContext as EventSampleModel;
            var stepper = (double)e.NewValue;
            // Comparing first means a stepper event with an unchanged value does not mark anything
            // as edited.
            if (stepper != viewOrder.Quantity)
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even, so 2.5
                // becomes 2.
                viewOrder.Quantity = Convert.ToInt32(e.NewValue);
                viewOrder.ItWasModified = true;
                _viewModel.SampleItWasEdited = true;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;

            var cantidadmuestra =_viewModel.EventSampleCollection.Count();
            if (cantidadmuestra > 0)
            {
                var listView4 = (SfListView)expandableView4.SecondaryView.FindByName("listView4"); 
                // Each sample gets 100 units of height, so three samples give 300; an empty
                // collection gets a fixed 210 instead.
                listView4.HeightRequest = cantidadmuestra * 100;
                (expandableView4).IsExpanded = false;
            }
            else {
                var listView4 = (SfListView)expandableView4.SecondaryView.FindByName("listView4");
                listView4.HeightRequest = 210;
                (expandableView4).IsExpanded = false;
            }
            
        }
        #endregion
    }
}
