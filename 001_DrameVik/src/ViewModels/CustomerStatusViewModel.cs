/*
 * Runs a customer status-change request. Init binds the customer and loads reasons through the
 * overridable LoadReasons. SaveCommand requires a reason, passes its code and the cleaned note to
 * SaveRequest, then confirms with DoneText and goes back. By default the hooks use the
 * inactivation catalogue and SaveInactivation, and CustomerReactivateViewModel overrides all three
 * to reuse the same page flow. HomeButon reinitialises the customer home view model and pops to
 * the root page.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Deactivation request of a customer (CustomerStatusPage): reason from the inactivation
    /// catalogue and a comment; the repository stores it as a validation with its sync-log row.
    /// </summary>
    public class CustomerStatusViewModel : BaseViewModel<CustomerModel>
    {
        /// <summary>
        /// Protected so that the overridden hooks in subclasses can reach the repository.
        /// </summary>
        protected readonly ICustomerRepository _customerRepository;
        private UserCatalogInfo _selectedReasonItem;
        private string _note;
        private Command _saveCommand;
        private Command _homeButon;

        public CustomerModel SelectedItem { get; private set; }
        public ObservableCollection<UserCatalogInfo> ReasonCollection { get; } = new ObservableCollection<UserCatalogInfo>();

        public UserCatalogInfo SelectedReasonItem
        {
            get { return _selectedReasonItem; }
            set
            {
                _selectedReasonItem = value;
                OnPropertyChanged();
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                _note = value;
                OnPropertyChanged();
            }
        }

        public CustomerStatusViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRepository customerRepository) : base(navService, analyticsService)
        {
            _customerRepository = customerRepository;
        }

        public override Task Init(CustomerModel customer)
        {
            SelectedItem = customer;
            // Cleared first so that calling Init again does not append a second set of reasons.
            ReasonCollection.Clear();
            foreach (var item in LoadReasons(customer.CustomerType))
            {
                ReasonCollection.Add(item);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hook for the reason catalogue, chosen by the customer's type.
        /// </summary>
        protected virtual System.Collections.Generic.List<UserCatalogInfo> LoadReasons(string customerType)
        {
            return _customerRepository.GetInactivationCatalog(customerType);
        }

        protected virtual bool SaveRequest(string reason, string comment)
        {
            return _customerRepository.SaveInactivation(SelectedItem.ID, reason, comment);
        }

        protected virtual string DoneText => "La solicitud de inactivación se guardó y se enviará en la próxima sincronización.";

        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () =>
                {
                    // Ignores repeated taps while a save is in progress.
                    if (IsBusy)
                        return;
                    if (SelectedReasonItem == null)
                    {
                        await Dialogs.AlertAsync("Seleccione un motivo.", "Aviso");
                        return;
                    }
                    IsBusy = true;
                    try
                    {
                        // A false result is read as the customer not being in the territory, and
                        // the page stays open. The early return still passes through finally,
                        // which releases IsBusy.
                        if (!SaveRequest(SelectedReasonItem.Code, Note.ToCleanString()))
                        {
                            await Dialogs.AlertAsync("No se encontró el cliente en el territorio.", "Aviso");
                            return;
                        }
                        // The confirmation is awaited before going back, so the user sees it on
                        // this page.
                        await Dialogs.AlertAsync(DoneText, "Información");
                        await NavService.GoBack();
                    }
                    catch (Exception ex)
                    {
                        AnalyticsService.TrackError(ex, GetKeyValuePairs("Estatus de Cliente"));
                        await Dialogs.AlertAsync("Error: " + ex.Message);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }

        public Command HomeButon
        {
            get
            {
                return _homeButon ?? (_homeButon = new Command(async () =>
                {
                    // Runs Init again on the view model bound to App's cuPage before popping
                    // without animation, so the root screen is reloaded when it reappears.
                    await ((CustomerHomeViewModel)((App)Application.Current).cuPage.BindingContext).Init();
                    await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
                }));
            }
        }
    }
}
