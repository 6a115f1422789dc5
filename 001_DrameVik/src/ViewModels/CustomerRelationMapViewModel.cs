/*
 * Shows a customer's relationships and influence-map links and handles adding, editing, deleting
 * and opening them. Init stores the customer, and LoadData fills Items1 with the relations where
 * the customer is the parent and then those where it is the child, plus MapItems. LoadData is
 * public so the relation edit screen can refresh these lists before returning. The add commands
 * open the edit screens with a new record tied to this customer, and edits pass the existing row
 * flagged IsEdited. Deletes flag the row, save it through the repository and only then remove it
 * from the visible list.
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
    /// Relations and affiliations (Items1) and the influence map (MapItems) of one customer
    /// (CustomerRelationship2Page). Adding or editing opens the edit pages; deleting marks the
    /// row and saves it through the repository, which writes its sync-log row.
    /// </summary>
    public class CustomerRelationMapViewModel : BaseViewModel<CustomerModel>
    {
        private readonly ICustomerRelationRepository _relationRepository;
        private readonly ICustomerRepository _customerRepository;
        private CustomerPoliticalMapModel _selectedCustomerMapModel;
        private Command _closeCommand;
        private Command _addCommand;
        private Command _addMapCommand;

        public CustomerModel Customer { get; private set; }
        public ObservableCollection<CustomerRelationshipModel> Items1 { get; } = new ObservableCollection<CustomerRelationshipModel>();
        public ObservableCollection<CustomerPoliticalMapModel> MapItems { get; } = new ObservableCollection<CustomerPoliticalMapModel>();
        public CustomerRelationshipModel SelectedCustomerRelationModel { get; set; }

        /// <summary>
        /// A double tap on a map entry opens it for editing; the page clears the selection after.
        /// </summary>
        public CustomerPoliticalMapModel SelectedCustomerMapModel
        {
            get { return _selectedCustomerMapModel; }
            set
            {
                _selectedCustomerMapModel = value;
                OnPropertyChanged();
                // Setting null, as the page does when clearing the selection, does not navigate.
                // The navigation is started without being awaited.
                if (value != null)
                {
                    value.IsEdited = true;
                    NavService.NavigateTo<CustomerMapEditViewModel, CustomerPoliticalMapModel>(value);
                }
            }
        }

        public CustomerRelationMapViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRelationRepository relationRepository, ICustomerRepository customerRepository) : base(navService, analyticsService)
        {
            _relationRepository = relationRepository;
            _customerRepository = customerRepository;
        }

        public override Task Init(CustomerModel customer)
        {
            Customer = customer;
            LoadData();
            // Clears the global busy flag once the lists are loaded.
            Global.Default.isbusyAction = false;
            return Task.CompletedTask;
        }

        public void LoadData()
        {
            Items1.Clear();
            // Parent relations are listed before child relations; each list is cleared first so
            // that repeated loads do not duplicate rows.
            foreach (var item in _relationRepository.GetCustomerRelationships(Customer.ID))
            {
                Items1.Add(item);
            }
            foreach (var item in _relationRepository.GetCustomerRelationshipsAsAChild(Customer.ID))
            {
                Items1.Add(item);
            }
            MapItems.Clear();
            foreach (var item in _relationRepository.GetCustomerMap(Customer.ID))
            {
                MapItems.Add(item);
            }
        }

        public void DeleteRelation(int index)
        {
            // Ignores an index outside the list, such as -1 when nothing is selected.
            if (index < 0 || index >= Items1.Count)
                return;
            var item = Items1[index];
            // The flags are set before SaveRelationship so that it receives the row marked deleted
            // and not edited. If the save throws, RemoveAt is not reached and the row stays
            // listed.
            item.Deleted = true;
            item.IsEdited = false;
            _relationRepository.SaveRelationship(item);
            Items1.RemoveAt(index);
        }

        public void DeleteLink(int index)
        {
            if (index < 0 || index >= MapItems.Count)
                return;
            // Same order as DeleteRelation, but the row goes through SaveCustomerMap.
            var item = MapItems[index];
            item.Deleted = true;
            item.IsEdited = false;
            _relationRepository.SaveCustomerMap(item);
            MapItems.RemoveAt(index);
        }

        public async void NavigateToCustomer(string customerId)
        {
            // Only customers in the local database can be opened; any other ID gets the
            // out-of-territory alert.
            var customer = _customerRepository.GetCustomerbyID(customerId);
            if (customer == null)
            {
                await Dialogs.AlertAsync("El cliente no está en su territorio.", "Aviso");
                return;
            }
            await NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(customer);
        }

        public async void NavigateToEditr(CustomerRelationshipModel relation)
        {
            // Marks the row as edited before it opens in the edit screen.
            relation.IsEdited = true;
            await NavService.NavigateTo<CustomerRelationEditViewModel, CustomerRelationshipModel>(relation);
        }

        public Command CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));
            }
        }

        public Command AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new Command(async () =>
                {
                    // IsNew makes the edit screen start on the customer search, with this customer
                    // as the parent that is excluded from the results.
                    await NavService.NavigateTo<CustomerRelationEditViewModel, CustomerRelationshipModel>(new CustomerRelationshipModel
                    {
                        IsNew = true,
                        ParentCustomerID = Customer.ID
                    });
                }));
            }
        }

        public Command AddMapCommand
        {
            get
            {
                return _addMapCommand ?? (_addMapCommand = new Command(async () =>
                {
                    // A new map entry carries this customer's ID and type.
                    await NavService.NavigateTo<CustomerMapEditViewModel, CustomerPoliticalMapModel>(new CustomerPoliticalMapModel
                    {
                        IsNew = true,
                        CustomerId = Customer.ID,
                        CustomerType = Customer.CustomerType
                    });
                }));
            }
        }
    }
}
