/*
 * Handles the status change of an expandable section. It switches the button icon between a minus
 * and a plus image to match the expanded state. When the bound view model has no accompanied
 * items, expansions alternate between showing an alert message and collapsing the section, tracked
 * across calls by send_msn.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetAccompanied : ContentView
    {

        public string Mensaje { get; set; }
        private ViewModels.EventDetailsViewModel _viewModel => this.BindingContext as ViewModels.EventDetailsViewModel;

        /// <summary>
        /// Survives between calls, so expansions with an empty collection alternate: alert first,
        /// collapse next.
        /// </summary>
        bool send_msn = false;
        bool can_msn = false;
        public EventDetAccompanied()
        {
            InitializeComponent();
        }



        //---------------Constructor-----------------

        public EventDetAccompanied(Models.CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;


        }
        //:::::::::::::::::::::::::::::Bloque Lógico::::::::::::::::::::::::::::
        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {
            bool Estado = expandableView6.IsExpanded;
            try
            {
                // A null view model or collection throws here, and the catch counts that as having
                // no items.
                can_msn = _viewModel.AccompaniedByMultipleCollection.Count() > 0;
            }
            catch
            {
                can_msn = false;
            }
            
            if (can_msn == true)
            {
                if (Estado)
                {
                    btnacomp.Source = "minus_icon.png";
                }
                else
                {
                    btnacomp.Source = "btnmas.png";
                }
            }
            else
            {
                if (Estado == true)
                {
                    // Empty collection: first expansion only fetches message "ID0334" and shows it
                    // without awaiting, leaving the section open.
                    if (send_msn == false)
                    {
                        var app = (App)Xamarin.Forms.Application.Current;
                        var _mensaje = app.ObtenerMensaje("ID0334");
                        Mensaje = _mensaje;
                        Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje);
                        send_msn = true;
                    }
                    else
                    {
                        send_msn = false;
                        expandableView6.IsExpanded = false;
                    }
                }
            }
            
            // Runs in every branch, so the icon always reflects the state read on entry.
            if (Estado)
            {
                btnacomp.Source = "minus_icon.png";
            }
            else
            {
                btnacomp.Source = "btnmas.png";
            }
        }
    }
}
