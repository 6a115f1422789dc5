/*
 * Drives a page with two swipeable lists inside a tab view, and each list has its own set of
 * handlers. When a swipe starts, a stored item index is reset to -1. When the swipe ends, the
 * handler records the row index and the list that sent the event. Taps on the swipe images then
 * act on that stored index through the view model: they either save a status or, after a
 * confirmation dialog, delete the row. Two further handlers save or delete every item of the
 * selected tab after a yes/no alert, and all dialog texts come from the app's message lookup.
 */
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageListPage : ContentPage
    {
        /// <summary>
        /// Swipe images and list used by the first set of handlers. Each image field is filled
        /// once, by its BindingContextChanged handler, and listView is filled by
        /// ListView_SwipeEnded.
        /// </summary>
        Image leftImage;
        Image rightImage;
        SfListView listView;
        /// <summary>
        /// Same roles for the second set, filled by the handlers whose names end in 1.
        /// </summary>
        Image leftImage1;
        Image rightImage1;
        SfListView listView1;
        /// <summary>
        /// Hold the confirmation texts looked up just before each dialog is shown; they are
        /// overwritten on every use.
        /// </summary>
        public string Mensaje { get; set; }
        public string Mensaje1 { get; set; }
        /// <summary>
        /// Null when the binding context is not a MessageListViewModel, in which case any handler
        /// that calls through it throws.
        /// </summary>
        MessageListViewModel _viewModel => BindingContext as MessageListViewModel;

        Acr.UserDialogs.IUserDialogs instance = Acr.UserDialogs.UserDialogs.Instance;
        public MessageListPage()
        {
            InitializeComponent();
            (App.Current as App).MainPageReference.BarBackgroundColor = ((Color)Application.Current.Resources["BackgroudHomeColor"]);
            NavigationPage.SetHasBackButton(this, false);
            // listview1 and listview2 are XAML-named controls, separate from the listView and
            // listView1 fields that the swipe-ended handlers assign.
            listview1.LeftSwipeTemplate = CreateMessageLeftSwipeTemplate();
            listview1.RightSwipeTemplate = CreateMessageRightSwipeTemplate();
            listview2.LeftSwipeTemplate = CreateLeftSwipeTemplate();
            listview2.RightSwipeTemplate = CreateRightSwipeTemplate();
        }

        /// <summary>
        /// A value of -1 means no completed swipe; GoToAcion saves only when the index is 0 or
        /// more.
        /// </summary>
        int itemIndex = -1;
        private void ListView_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Clears the index while a swipe is under way, so GoToAcion skips saving until the
            // swipe ends and sets a real row.
            itemIndex = -1;
        }

        private void GoToAcion()
        {
            if(itemIndex >= 0)
            {
                _viewModel.SaveStatus(itemIndex);
            }
            // Closes the open swipe view without animation, whether or not anything was saved. It
            // needs listView, which is assigned only after a swipe has ended.
            listView.ResetSwipe(false);
        }

        private void Delete()
        {
            Acr.UserDialogs.IUserDialogs dialogs = Acr.UserDialogs.UserDialogs.Instance;

            if(itemIndex >= -1)
            {

                listView.ResetSwipe(false);
                // Builds a confirmation dialog whose text comes from the app's message lookup
                // under key ID0321.
                Acr.UserDialogs.ConfirmConfig pp = new Acr.UserDialogs.ConfirmConfig();
                pp.Title = "Información";
                Mensaje = "";
                var ll = (App.Current as App).ObtenerMensaje("ID0321");
                Mensaje = ll;
                pp.Message = Mensaje;
                dialogs.Confirm(pp);
                // On a yes answer, the callback reads itemIndex when it runs, not when the dialog
                // opened, and deletes that row through the view model.
                pp.OnAction = obj =>
                {
                    if (obj)
                    {
                        _viewModel.DeleteMessage(itemIndex);

                    }
                };
            }     
        }

        private void ListView_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // Records the row and the list the swipe finished on, for the tap handlers to use.
            itemIndex = e.ItemIndex;
            listView = (SfListView)sender;
        }

        

        private void leftImage_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image to raise this event gets a recognizer, so the tap is wired once
            // on its parent rather than per row. The parent must be a View.
            if (leftImage == null)
            {
                leftImage = sender as Image;
                (leftImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(GoToAcion) });

            }
        }

        private void rightImage_BindingContextChanged(object sender, EventArgs e)
        {
            // Same once-only wiring, with a tap that runs Delete.
            if (rightImage == null)
            {
                rightImage = sender as Image;
                (rightImage.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete) });
            }
        }

        private void ListView1_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Second list's counterpart of ListView_SwipeStarted.
            itemIndex1 = -1;
        }

        private void ListView1_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            itemIndex1 = e.ItemIndex;
            listView1 = (SfListView)sender;
        }

        /// <summary>
        /// Stays at -1 until a swipe ends on the second list.
        /// </summary>
        int itemIndex1 = -1;
        private void rightImage1_BindingContextChanged(object sender, EventArgs e)
        {
            if(rightImage1 == null)
            {
                rightImage1 = sender as Image;
                (rightImage1.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete1) });
            }
        }

        /// <summary>
        /// Mirrors Delete for the second list, using message key ID0322 and DeleteSystemMessage.
        /// </summary>
        private void Delete1()
        {
            Acr.UserDialogs.IUserDialogs dialogs = Acr.UserDialogs.UserDialogs.Instance;

            if (itemIndex1 >= -1)
            {
                listView1.ResetSwipe(false);
                Acr.UserDialogs.ConfirmConfig pp = new Acr.UserDialogs.ConfirmConfig();
                pp.Title = "Información";
                Mensaje = "";
                var ll = (App.Current as App).ObtenerMensaje("ID0322");
                Mensaje = ll;
                pp.Message = Mensaje;
                dialogs.Confirm(pp);
                pp.OnAction = obj =>
                {
                    if (obj)
                    {
                        _viewModel.DeleteSystemMessage(itemIndex1);
                    }
                };
            }
        }

        /// <summary>
        /// Clears the selection right away, so tapping a row leaves nothing selected.
        /// </summary>
        private void ListView1_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;
        }

        private void leftImage1_BindingContextChanged(object sender, EventArgs e)
        {
            if (leftImage1 == null)
            {
                leftImage1 = sender as Image;
                (leftImage1.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(GoToAcion1) });

            }
        }

        /// <summary>
        /// Mirrors GoToAcion for the second list, through SaveStatusSystemMessage.
        /// </summary>
        private void GoToAcion1()
        {
            if (itemIndex1 >= 0)
            {
                _viewModel.SaveStatusSystemMessage(itemIndex1);
            }
            listView1.ResetSwipe(false);
        }

        /// <summary>
        /// Tap handlers that switch the tab view to its second and first tab.
        /// </summary>
        private void Tap_2view(object sender, EventArgs e)
        {
            tabView.SelectedIndex = 1;
        }

        private void Tap_1view(object sender, EventArgs e)
        {
            tabView.SelectedIndex = 0;
        }

        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            // Back handling is left entirely to the view model's CloseCommands.
            _viewModel.CloseCommands();
        }

        private async void SaveALL(object o, EventArgs e)
        {
            // The selected tab index picks both the alert text and the argument passed to the view
            // model. For example, index 1 shows the ID0324 text and calls saveAllMessage(1).
            int hh = tabView.SelectedIndex;
            Mensaje = "";
            Mensaje1 = "";
            var ll = (App.Current as App).ObtenerMensaje("ID0323");
            Mensaje = ll;
            var hola = (App.Current as App).ObtenerMensaje("ID0324");
            Mensaje1 = hola;
            // Tab 0 (Avisos, the system notices) gets the first text; tab 1 (Mensajes) the second.
            var iii = hh == 0 ? Mensaje : Mensaje1;
            // DisplayAlert returns true only for the Si button, so answering No saves nothing.
            if (await DisplayAlert("Aviso", iii, "Si", "No"))
            {
                _viewModel.saveAllMessage(hh);
            }
        }

        private async void DeleteALL(object o, EventArgs e)
        {
            // Same flow as SaveALL, using keys ID0325 and ID0326. For example, index 0 shows the
            // ID0325 text and calls deleteAllMessage(0).
            int hh = tabView.SelectedIndex;
            Mensaje = "";
            Mensaje1 = "";
            var ll = (App.Current as App).ObtenerMensaje("ID0325");
            Mensaje = ll;
            var hola = (App.Current as App).ObtenerMensaje("ID0326");
            Mensaje1 = hola;
            var iii = hh == 0 ? Mensaje : Mensaje1;
            if (await DisplayAlert("Aviso", iii, "Si", "No"))
            {
                _viewModel.deleteAllMessage(hh);
            }
        }
    }
}
