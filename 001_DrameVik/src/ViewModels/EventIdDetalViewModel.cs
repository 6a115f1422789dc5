using System;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Popup with the identifiers of a visit (or of a customer when the visit id is empty), which
    /// the user can send by e-mail to Support.
    /// </summary>
    public class EventIdDetalViewModel : BaseViewModel<EventModel>
    {
        private EventModel _selectedItem;
        private Command _sendmail;

        public EventIdDetalViewModel(INavService navService, IAnalyticsService analyticsService)
            : base(navService, analyticsService)
        {
        }

        public override Task Init(EventModel parameter)
        {
            SelectedItem = parameter;
            return Task.CompletedTask;
        }

        public EventModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IDVisita));
                OnPropertyChanged(nameof(IDFP));
            }
        }

        /// <summary>
        /// The visit id line is shown only for a visit.
        /// </summary>
        public bool IDVisita => SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.ID);

        /// <summary>
        /// The planned date line is shown only when the visit has one.
        /// </summary>
        public bool IDFP => SelectedItem != null && SelectedItem.ProgramDate != null;

        public Command sendmail => _sendmail ?? (_sendmail = new Command(() =>
        {
            if (SelectedItem == null)
                return;
            var body = "ID Visita: " + SelectedItem.ID + "\nID Cliente: " + SelectedItem.CustomerID + "\nID Dirección: " + SelectedItem.AddressId;
            if (IDFP)
                body += "\nFecha planeada: " + SelectedItem.ProgramDateDescription;
            Device.OpenUri(new Uri("mailto:soporte@support.example?subject=" + Uri.EscapeDataString("Identificadores de visita") + "&body=" + Uri.EscapeDataString(body)));
        }));
    }
}
