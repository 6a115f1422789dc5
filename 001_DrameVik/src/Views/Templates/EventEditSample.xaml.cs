/*
 * Code-behind for a view that shows an expandable list of event samples bound to an
 * EventEditViewModel, where the user can swipe a sample to delete it, change its quantity with a
 * numeric stepper, or mark the event as having no samples. The swipe handlers record the swiped
 * row index and list, and a tap recognizer on the delete image's parent calls Delete2, which acts
 * on that stored index. A signed event in progress blocks deletion with an alert. Edits set
 * SampleItWasEdited on the view model. A new binding context sizes the list from the sample count
 * and collapses the expander.
 */
using System;
using System.Linq;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using Plugin.Permissions;
using Acr.UserDialogs;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using Syncfusion.SfNumericUpDown.XForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DrameVik.Services;
using Expandable;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditSample : ContentView
    {
        /// <summary>
        /// A value of -1 means no finished swipe; it is reset when a swipe starts, so a tap during
        /// a new swipe deletes nothing.
        /// </summary>
        private int itemIndex2 = -1; // Will hold the swiped out item’s index
        public string Mensaje { get; set; }
        private Models.EventModel _entry = null;
        public EventEditSample()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Only model.Label is used; ctype and aud are not read here.
        /// </summary>
        public EventEditSample(CrmConfigModel model, string ctype, string aud)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }

        /// <summary>
        /// The setter raises a change notification under the name "SelectedItem" so bindings on
        /// this view refresh.
        /// </summary>
        public Models.EventModel SelectedItem
        {
            get { return _entry; }
            set
            {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Read from BindingContext on each access, so it is null whenever the context is another
        /// type; only OnBindingContextChanged checks for that.
        /// </summary>
        private ViewModels.EventEditViewModel _viewModel
        {
            get { return BindingContext as ViewModels.EventEditViewModel; }
        }

        private void ListView2_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex2 = -1;
        }

        /// <summary>
        /// Both the index and the sending list are kept because Delete2 needs the row to remove and
        /// the list whose swipe it resets.
        /// </summary>
        private void ListView2_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex2 = e.ItemIndex;
            listView2 = (SfListView)sender;
        }

        Xamarin.Forms.Image rightImage2;
        SfListView listView2;
        /// <summary>
        /// This fires for each templated image, but the null check means the tap recognizer is
        /// added only once, to the parent of the first image seen.
        /// </summary>
        private void rightImage2_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage2 == null)
            {
                rightImage2 = sender as Xamarin.Forms.Image;
                (rightImage2.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(Delete2)
                });
            }
        }
        /// <summary>
        /// Runs only after SwipeEnded has set a non-negative index, which also guarantees listView2
        /// was assigned; ResetSwipe closes the swiped row in every branch.
        /// </summary>
        private void Delete2()
        {
            if (itemIndex2 >= 0)
            {
                if (!_viewModel.InProgressEvent)
                {
                    _viewModel.EventSampleCollection.RemoveAt(itemIndex2);
                    listView2.ResetSwipe();
                    _viewModel.SampleItWasEdited = true;
                }
                else
                {                    
                    // While an event is in progress, samples can still be removed until the
                    // selected item has a signature; after that, message ID0343 is shown and the
                    // row stays.
                    if (_viewModel.SelectedItem.Signature == null)
                    {
                        _viewModel.EventSampleCollection.RemoveAt(itemIndex2);
                        listView2.ResetSwipe();
                        _viewModel.SampleItWasEdited = true;
                    }
                    else
                    {
                       
                        Mensaje = "";
                        var orden = ((App)App.Current).ObtenerMensaje("ID0343");
                        Mensaje = orden;
                        UserDialogs.Instance.Alert(Mensaje, "Impotante", null);
                        listView2.ResetSwipe();
                    }
                }
            }

        }

        /// <summary>
        /// The stepper's BindingContext is its row's EventSampleModel. The value is converted to
        /// int, so 3.0 becomes 3; only when that differs from Quantity are Quantity and
        /// ItWasModified updated.
        /// </summary>
        private void OnStepperValueChanged2(object sender, Syncfusion.SfNumericUpDown.XForms.ValueEventArgs e)
        {
            var sample = (sender as View).BindingContext as EventSampleModel;
            if (Convert.ToInt32(e.Value) != sample.Quantity)
            {
                sample.Quantity = Convert.ToInt32(e.Value);
                sample.Quantity2 = sample.Quantity.ToString();
                sample.ItWasModified = true;
                _viewModel.SampleItWasEdited = true;
            }
            // These run whether or not the value changed, so Quantity2 is resynced and the edit
            // flag is set on every stepper event.
            sample.Quantity2 = sample.Quantity.ToString();
            _viewModel.SampleItWasEdited = true;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;
            // Each sample gets 100 units of height, so 4 samples give 400; an empty collection
            // gets a fixed 200 in the else branch.
            int cantidadRegistros = _viewModel.EventSampleCollection.Count();
            if (cantidadRegistros > 0)
            {
                // Any exception from the casts or the listView22 lookup is caught and ignored in
                // this branch.
                try {
                    var secondaryview = expandableView22.SecondaryView;
                    SfListView lv = (SfListView)((StackLayout)expandableView22.SecondaryView).FindByName("listView22");
                    lv.HeightRequest = (cantidadRegistros * 100);
                    expandableView22.IsExpanded = false; 
                }
                catch
                {

                }
            }
            else {
                SfListView lv = (SfListView)((StackLayout)expandableView22.SecondaryView).FindByName("listView22");
                lv.HeightRequest = (200);
                expandableView22.IsExpanded = false;
            }
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            var isExpanded = expandableView22.IsExpanded;

            // Once samples are marked as not registered, the expander is forced closed and the
            // icon is left unchanged.
            if (_viewModel.WithOutSamplesRegistered)
            {
                expandableView22.IsExpanded = false;
                return;
            }

            if (isExpanded)
            {
                BtnSamp.Source = "minus_icon.png";
            }
            else {
                BtnSamp.Source = "btnmas.png";
            }
        }

        private async void btnWithOutSamples_Clicked(object sender, EventArgs e)
        {
            // A Messagerule of 0 selects message ID0344 and any other value ID0345; either way
            // only an alert is shown.
            if (_viewModel.Messagerule == 0)
            {
                Mensaje = "";
                var orden = ((App)App.Current).ObtenerMensaje("ID0344");
                Mensaje = orden;
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje, null, null);
            }
            else
            {
                Mensaje = "";
                var ordens = ((App)App.Current).ObtenerMensaje("ID0345");
                Mensaje = ordens;
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje, null, null);
            }
        }

        private async void Handle_Clicked(object sender, EventArgs e)
        {
            // With a signature registered, only an alert appears; otherwise the user must confirm
            // before the sample state changes.
            if (_viewModel.WithSignatureRegistered)
            {
                Mensaje = "";
                var orden = ((App)App.Current).ObtenerMensaje("ID0346");
                Mensaje = orden;
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje, null, null);

            }
            else
            {
                Mensaje = "";
                var ordens = ((App)App.Current).ObtenerMensaje("ID0347");
                Mensaje = ordens;
                if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(Mensaje, "Aviso"))
                {
                    expandableView22.IsExpanded = false;
                    // WithoutSamples is toggled, not set, while WithOutSamplesRegistered becomes
                    // true, which makes OnStatusChanged keep the expander closed from then on.
                    _viewModel.WithoutSamples = !_viewModel.WithoutSamples;
                    _viewModel.WithOutSamplesRegistered = true;
                    _viewModel.EnableResetSamples = true;
                    _viewModel.SampleItWasEdited = true;
                    _viewModel.EnableSamples = false;
                }
            }
        }

        private void btnReset_Clicked(object sender, EventArgs e)
        {
        }
    }
}
