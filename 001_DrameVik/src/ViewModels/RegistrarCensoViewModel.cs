using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Registration of the promotional census (privacy notice and contact consents) of the customer
    /// in Global.Default.customerIdCenso: the page lists the consent types (Collection), turns the
    /// checked ones into census rows through Registro, and sends them with the customer's signature.
    /// </summary>
    public class RegistrarCensoViewModel : BaseViewModel<ObservableCollection<EventCensoModel>>
    {
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        private bool? _isLoaded;
        private bool _infoModifed;

        public RegistrarCensoViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            Collection = new ObservableCollection<EventCensoModel>();
        }

        public ObservableCollection<EventCensoModel> Collection { get; private set; }
        public EventModel SelectedItem { get; private set; }
        public List<CrmConfigModel> CrmConfig { get; private set; }
        public bool ExpressEvent { get; private set; }
        public bool CheckInEvent { get; private set; }

        /// <summary>
        /// The customer's signature for the privacy notice; null until the customer signs.
        /// </summary>
        public byte[] TempSignatureBytes { get; private set; }

        public bool? IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                OnPropertyChanged();
            }
        }

        public bool infoModifed
        {
            get => _infoModifed;
            set
            {
                _infoModifed = value;
                OnPropertyChanged();
            }
        }

        public override Task Init(ObservableCollection<EventCensoModel> items)
        {
            Collection = items ?? new ObservableCollection<EventCensoModel>();
            OnPropertyChanged(nameof(Collection));
            SelectedItem = new EventModel
            {
                CustomerID = Global.Default.customerIdCenso,
                CustomerType = Global.Default.CustromerTypeCenso,
                RegisterDate = DateTime.Now.Date,
                RegisterTime = DateTime.Now.TimeOfDay
            };
            OnPropertyChanged(nameof(SelectedItem));
            CrmConfig = _defaultRepository.GetCrmRules();
            IsLoaded = true;
            Global.Default.isbusyAction = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The census rows (census, detail and contact type) of the consents checked for the
        /// customer.
        /// </summary>
        public IEnumerable<EventCensoModelRegistro> Registro(string customerType, List<EventCensoModel> checkedItems)
        {
            infoModifed = true;
            return _eventRepository.Registro_Censo(customerType, Global.Default.customerIdCenso, checkedItems);
        }

        /// <summary>
        /// The customer signs the privacy notice. This build has no drawing pad: the signature is
        /// the customer's confirmation, stored as the signed text with its time.
        /// </summary>
        public async void OnTapped()
        {
            if (TempSignatureBytes != null)
                return;
            var name = Global.Default.NameCenso ?? "";
            if (!await Dialogs.ConfirmAsync("¿" + name + " firma de conformidad el aviso de privacidad?", "Firma", "Firmar", "Cancelar"))
                return;
            TempSignatureBytes = Encoding.UTF8.GetBytes(name + "|" + DateTime.Now.ToString("s"));
            infoModifed = true;
        }

        public async void CloseCommand()
        {
            Global.Default.Censo = false;
            await NavService.GoBack();
        }

        public async Task HomeButton()
        {
            Global.Default.Censo = false;
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
        }
    }
}
