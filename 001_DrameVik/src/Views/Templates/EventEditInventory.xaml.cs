/*
 * A card view where the user can mark an event as having no inventory. Its buttons show messages
 * looked up by code through App.ObtenerMensaje. On confirmation, the view sets inventory flags on
 * the bound EventEditViewModel. When the binding context changes, it reads the CRM config to set
 * the visibility and label of the without-inventory button. Tapping the title hands the title text
 * to the view model.
 */
using System;
using System.Linq;
using DrameVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditInventory : ContentView
    {
        EventModel _entry;
        public string Mensaje { get; set; }
        /// <summary>
        /// This is cast again from BindingContext on each access, so it is null for any other
        /// context type. The click and tap handlers assume it is set.
        /// </summary>
        ViewModels.EventEditViewModel _viewModel => BindingContext as ViewModels.EventEditViewModel;
        public EventModel SelectedItem
        {
            get { return _entry; }
            set
            {
                _entry = value;
                // The notification is raised on every set, even when the value is unchanged.
                OnPropertyChanged("SelectedItem");
            }
        }

        public EventEditInventory()
        {
            InitializeComponent();
        }
        public EventEditInventory(CrmConfigModel model)
        {
            InitializeComponent();
            // The title comes from the config entry's Label.
            lblTitle.Text = model.Label;
        }
        async void Handle_Clicked2(object sender, System.EventArgs e)
        {
            Mensaje = "";
            var valor = ((App)Application.Current).ObtenerMensaje("ID0338");
            Mensaje = valor;
            // Declining the dialog leaves the view model unchanged.
            var accepted = await UserDialogs.Instance.ConfirmAsync(Mensaje, "Aviso");
            if(accepted)
            {
                // All six flags change together. Inventory is marked as edited, editing is
                // switched off, the without-inventory state is recorded, and reset is enabled.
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
            var valor = ((App)Application.Current).ObtenerMensaje("ID0339");
            Mensaje = valor;
            // This only informs the user and changes no state.
            await UserDialogs.Instance.AlertAsync( Mensaje);
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;
            // Does nothing unless an EventEditViewModel is bound; that model needs a SelectedItem.
            // Matching entries are applied in Sort order, so when several match, the last one sets
            // the label.
            _viewModel.WithoutInventoryIsVisble = true;
            // The button is first made visible, so it stays shown when no entry matches. The
            // filter keeps inventory-section button entries for the selected customer type or
            // "ALL".
            foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_BUTTON && s.CrmSection == Constants.CRM_INVENTORY_SECTION && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
            {
                if (item.CrmField == Constants.CRM_INVENTORY_WITHOUT)
                {
                    _viewModel.WithoutInventoryIsVisble = item.Visible;
                    _viewModel.WithoutInventoryLabel = item.Label;
                    if (!item.Visible)
                    {
                        // Hiding the button also disables inventory. Showing it never re-enables
                        // inventory.
                        _viewModel.EnableInventory = false; 
                    }
                }
            }
        }

        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // The title text passed here is the config Label when the view was built from a
            // CrmConfigModel.
            _viewModel.TapEventInventoryHandler(lblTitle.Text);
        }
    }
}
