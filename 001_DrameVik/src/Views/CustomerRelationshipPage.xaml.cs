/*
 * Code-behind for a page with two swipeable SfListView lists, grouped as RELATION and LINK. Swipe
 * events record the index of the swiped row and the list it belongs to. Tap recognizers, attached
 * to swipe images when their binding context first changes, then read that shared state. Each tap
 * handler resets the swipe and shows a confirm dialog whose text comes from App.ObtenerMensaje. On
 * OK it calls the view model with the recorded index or item, so a tap only works after a
 * SwipeEnded has set the list field.
 */
using System;
using Acr.UserDialogs;
using Realms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using DrameVik.Models;
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Extensions;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using ItemSelectionChangedEventArgs = Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRelationship2Page : ContentPage
    {
        /// <summary>
        /// Holds the first Image whose BindingContextChanged fires, so its tap recognizer is added
        /// only once.
        /// </summary>
        private Image rightImage1;
        private Image leftImage1;
        private SfListView listView1;
        private object item;
        private Image rightImage2;
        private SfListView listView2;
        public string Mensaje { get; set; }
        /// <summary>
        /// This is a cast of BindingContext, so it is null when the context is unset or of another
        /// type.
        /// </summary>
        private CustomerRelationMapViewModel _viewModel => BindingContext as CustomerRelationMapViewModel;
        private IUserDialogs instance = UserDialogs.Instance;
        /// <summary>
        /// Each index is set to -1 when a swipe starts and to the row index when it ends; for
        /// example, swiping the third row of list 1 stores 2, which Delete1 later passes to
        /// DeleteRelation.
        /// </summary>
        int itemIndex1 = -1, itemIndex2 = -1;
        public CustomerRelationship2Page()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
        #region RELATION
        /// <summary>
        /// Clears the index so a swipe still in progress never reuses the previous row.
        /// </summary>
        private void ListView1_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex1 = -1;
        }

        /// <summary>
        /// Stores the row index, its data and the sending list for the tap handlers; listView1
        /// stays null until this runs once.
        /// </summary>
        private void ListView1_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex1 = e.ItemIndex;
            item = e.ItemData;
            listView1 = sender as SfListView;
        }
        /// <summary>
        /// Attaches Delete1 to the parent view of the first right image only.
        /// </summary>
        private void rightImage1_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage1 == null)
            {
                rightImage1 = sender as Image;
                (rightImage1.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(Delete1) });
            }
        }
        /// <summary>
        /// The lambda reads the itemIndex1 field when the user answers, not when the dialog opens,
        /// so a swipe in between changes which row is deleted.
        /// </summary>
        private void Delete1()
        {
            var dialogs = UserDialogs.Instance;
            if (itemIndex1 >= -1)
            {
                listView1.ResetSwipe(false);
                var config = new ConfirmConfig()
                {
                    Title = "Información"
                };
                Mensaje = "";
                // The dialog text is looked up by key rather than written inline.
                string returnValue = ((App)Application.Current).ObtenerMensaje("ID0302");
                Mensaje = returnValue;
                config.Message = Mensaje;
                config.OkText = "OK";
                config.CancelText = "Cancel";
                dialogs.Confirm(config);
                config.OnAction = p =>
                {
                    if (p)
                    {
                        _viewModel.DeleteRelation(itemIndex1);
                    }
                };
            }
        }
        /// <summary>
        /// Attaches GoToEdit to the parent view of the first left image only.
        /// </summary>
        private void LeftImage1_BindingContextChanged(object sender, EventArgs e)
        {
            if (leftImage1 == null)
            {
                leftImage1 = sender as Image;
                (leftImage1.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(GoToEdit) });
            }
        }
        /// <summary>
        /// Looks up the row in Items1 and, after confirmation, navigates using that row's
        /// CustomerID; the local variable fixes the customer at tap time.
        /// </summary>
        private void GoToAction()
        {

            CustomerRelationshipModel Selected_Customer;
            var dialogs = UserDialogs.Instance;
            if (itemIndex1 >= -1)
            {
                Selected_Customer = _viewModel.Items1[itemIndex1];

                if (Selected_Customer != null)
                {
                    var config = new ConfirmConfig
                    {
                        Title = "Información"
                    };
                    Mensaje = "";
                    string returnValue = ((App)Application.Current).ObtenerMensaje("ID0303");
                    Mensaje = returnValue;
                    config.Message = Mensaje;
                    dialogs.Confirm(config);
                    config.OnAction = p =>
                    {
                        if (p)
                        {
                            _viewModel.NavigateToCustomer(Selected_Customer.CustomerID);
                        }
                    };

                }
            }
            // The swipe is reset whether or not a customer was found.
            listView1.ResetSwipe(false);
        }
        /// <summary>
        /// Works like GoToAction, but passes the whole model to NavigateToEditr after the confirm
        /// dialog with key ID0304.
        /// </summary>
        private void GoToEdit()
        {
            CustomerRelationshipModel Selected_Customer;
            var dialogs = UserDialogs.Instance;
            if (itemIndex1 >= -1)
            {
                Selected_Customer = _viewModel.Items1[itemIndex1];

                if (Selected_Customer != null)
                {
                    var config = new ConfirmConfig()
                    {
                        Title = "Aviso"
                    };
                    Mensaje = "";
                    string returnValue = ((App)Application.Current).ObtenerMensaje("ID0304");
                    Mensaje = returnValue;
                    config.Message = Mensaje;
                    dialogs.Confirm(config);
                    config.OnAction = p =>
                    {
                        if (p)
                        {
                            _viewModel.NavigateToEditr(Selected_Customer);
                        }
                    };

                }
            }
            listView1.ResetSwipe(false);
        }
        /// <summary>
        /// Clears the selection at once, so tapping a row leaves no selected item.
        /// </summary>
        private void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
        }

        /// <summary>
        /// Each change writes back the text after ToCleanString and then ToUpperOrOriginal; setting
        /// Text raises TextChanged again on the new value.
        /// </summary>
        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Editor).Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
        }
        #endregion



        #region LINK
        private void ListView2_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
        }
        /// <summary>
        /// Works like the RELATION handlers, but for the LINK list.
        /// </summary>
        private void ListView2_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            itemIndex2 = -1;
        }

        /// <summary>
        /// Unlike ListView1_SwipeEnded, this keeps only the index and the list, not the item data.
        /// </summary>
        private void ListView2_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            itemIndex2 = e.ItemIndex;
            listView2 = sender as SfListView;
        }
        /// <summary>
        /// Attaches Delete2 to the parent view of the first right image in the LINK list.
        /// </summary>
        private void rightImage2_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage2 == null)
            {
                rightImage2 = sender as Image;
                (rightImage2.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(Delete2) });
            }
        }
        /// <summary>
        /// Follows the same steps as Delete1, using message key ID0305 and the LINK index.
        /// </summary>
        private void Delete2()
        {
            var dialogs = UserDialogs.Instance;
            if (itemIndex2 >= -1)
            {
                listView2.ResetSwipe(false);
                var config = new ConfirmConfig()
                {
                    Title = "Información"
                };
                Mensaje = "";
                string returnValue = ((App)Application.Current).ObtenerMensaje("ID0305");
                Mensaje = returnValue;
                config.Message = Mensaje;
                config.OkText = "OK";
                config.CancelText = "Cancel";
                dialogs.Confirm(config);
                config.OnAction = p =>
                {
                    if (p)
                    {
                        // Reads itemIndex2 when the user answers, like Delete1 does.
                        _viewModel.DeleteLink(itemIndex2);
                    }
                };
            }
        }

        #endregion
    }
}
