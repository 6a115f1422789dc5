/*
 * Code-behind for a view whose button handlers fetch message text by key from the App and show it
 * in a dialog; after a confirmation, they switch the bound view model's inventory flags to the
 * without-inventory state.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    public partial class EventVirtualCallEditInventory : ContentView
    {
        public string Mensaje { get; set; }

        /// <summary>
        /// Evaluates to null when BindingContext is not an EventVirtualCallViewModel.
        /// </summary>
        private ViewModels.EventVirtualCallViewModel _viewModel 
        { 
            get => BindingContext as ViewModels.EventVirtualCallViewModel; 
        }

        public EventVirtualCallEditInventory()
        {
            InitializeComponent();
        }

        public EventVirtualCallEditInventory(Models.CrmConfigModel model)
        {
            InitializeComponent();
            // Only this constructor fills the title label.
            lblTitle1.Text = model.Label;
        }

        async void Handle_Clicked2(object sender, System.EventArgs e)
        {            
            Mensaje = "";
            string temp = ((App)Application.Current).ObtenerMensaje("ID0351");
            Mensaje = temp;

            var result = await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(Mensaje, "Aviso");
            // Flags change only when the user confirms, and cancelling leaves the view model
            // untouched.
            if (result) 
            {
                _viewModel.InventoryItWasEdited = true;
                _viewModel.EnableInventory = false;
                _viewModel.WithoutInventory = true;
                _viewModel.WithOutInventoryRegistered = true;
                _viewModel.WithInventoryRegistered = false;
                _viewModel.EnableResetInventory = true;
            }
        }

        async void btnWithOutInventory_Clicked(object sender, System.EventArgs e)
        {            
            Mensaje = "";
            string temp = ((App)Application.Current).ObtenerMensaje("ID0352");
            Mensaje = temp;
            // This handler only shows the message and changes no view model state.
            await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje);
        }
    }
}
