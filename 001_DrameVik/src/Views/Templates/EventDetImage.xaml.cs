/*
 * Shows an expandable section of event images, titled from a config model's label. When it
 * expands, the toggle icon switches to a minus. If the bound view model has no images, it shows a
 * message and closes the section again.
 */
using Expandable;
using DrameVik.Models;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetImage : ContentView
    {
        /// <summary>
        /// Resolves BindingContext on every access and yields null unless it is an
        /// EventDetailsViewModel, so OnStatusChanged relies on that context being set.
        /// </summary>
        private EventDetailsViewModel _viewModel => BindingContext as EventDetailsViewModel;
        public string Mensaje { get; set; }
        public EventDetImage()
        {
            InitializeComponent();
        }

        public EventDetImage(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label; 
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (e.Status == ExpandStatus.Expanding)
            {
                bool Seencuentra = _viewModel.EventImageCollection.Count > 0;

                btnimage.Source = "minus_icon.png";

                if (!Seencuentra)
                {
                    //Creamos el mensaje
                    var ObjMensaje = ((App)Application.Current).ObtenerMensaje("ID0335");
                    Mensaje = ObjMensaje;
                    // AlertAsync is not awaited, so the section collapses and the icon resets
                    // immediately, while the dialog is still showing.
                    Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje);
                    expImagenes.IsExpanded = false;
                    btnimage.Source = "btnmas.png";
                }
            }
            else if (e.Status == ExpandStatus.Collapsing)
            {
                btnimage.Source = "btnmas.png";
            }
        }
    }
}
