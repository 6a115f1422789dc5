using System;

using Acr.UserDialogs;
using DrameVik.Models;

using Xamarin.Forms;

namespace DrameVik.Views.Templates
{
	public partial class EventEditSignature : ContentView
	{
        EventModel _entry;
        public string Mensaje { get; set; }
        /// <summary>
        /// Resolves to null whenever the BindingContext is not an EventEditViewModel, because it
        /// uses an "as" cast.
        /// </summary>
        ViewModels.EventEditViewModel _viewModel => BindingContext as ViewModels.EventEditViewModel;
        public EventEditSignature ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Same XAML setup as the parameterless constructor, plus the title label taken from the
        /// configuration's Label.
        /// </summary>
        public EventEditSignature(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }

        public  EventModel SelectedItem {

            get { return _entry;}

            // Raising the change notification lets XAML bindings on SelectedItem refresh when a
            // new event is assigned.
            set {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }

        }

        /// <summary>
        /// Looks up the message by key through the App and shows it in an alert, awaited inside an
        /// async void handler.
        /// </summary>
        private async void Handle_Clicked(object sender, EventArgs e)
        {
            Mensaje = "";
            var m0349 = ((App)Application.Current).ObtenerMensaje("ID0349");
            Mensaje = m0349;
            await UserDialogs.Instance.AlertAsync(Mensaje);
        }

        /// <summary>
        /// Same lookup-and-alert flow as Handle_Clicked, but with key ID0350.
        /// </summary>
        private async void btnWithOutSignature_Clicked(object sender, EventArgs e)
        {
            Mensaje = "";
            var m0350 = ((App)Application.Current).ObtenerMensaje("ID0350");
            Mensaje = m0350;
            await UserDialogs.Instance.AlertAsync(Mensaje);

        }
    }
}
