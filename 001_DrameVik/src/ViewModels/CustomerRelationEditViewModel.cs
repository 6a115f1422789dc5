/*
 * Edits one relationship record in two stages, switched by BeginEdit and FinishEdit. A new
 * relation (IsNew) opens on the search, where SearchCommand lists active local customers other
 * than the parent. ValidateRelation then copies the picked customer into SelectedItem and moves to
 * the detail stage, where an existing relation opens directly. Init fills the influence and
 * subtype catalogues and preselects the stored subtype. SaveCommand writes type, subtype and
 * comment into SelectedItem, saves it, refreshes the map screen when that is the previous view
 * model, and goes back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// New or edited relation of a customer (CustomerRelationEditPage): a new one starts with the
    /// search of the related customer (BeginEdit); once picked, or when editing, the subtype,
    /// influence and comment are shown (FinishEdit) and saved through the repository.
    /// </summary>
    public class CustomerRelationEditViewModel : BaseViewModel<CustomerRelationshipModel>
    {
        private readonly ICustomerRelationRepository _relationRepository;
        private readonly ICustomerRepository _customerRepository;
        private CustomerRelationshipModel _selectedItem;
        private bool _beginEdit;
        private bool _finishEdit;
        private string _searchText;
        private string _comment;
        private UserCatalogInfo _selectedInfluenceItem;
        private UserCatalogInfo _selectedSubTypeItem;
        private Command _searchCommand;
        private Command _cancelCommand;
        private Command _saveCommand;

        public ObservableCollection<CustomerModel> SearchCollection { get; } = new ObservableCollection<CustomerModel>();
        public ObservableCollection<UserCatalogInfo> InfluenceCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<UserCatalogInfo> SubTypeCollection { get; } = new ObservableCollection<UserCatalogInfo>();

        public CustomerRelationshipModel SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; OnPropertyChanged(); }
        }

        public bool BeginEdit
        {
            get { return _beginEdit; }
            set { _beginEdit = value; OnPropertyChanged(); }
        }

        public bool FinishEdit
        {
            get { return _finishEdit; }
            set { _finishEdit = value; OnPropertyChanged(); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; OnPropertyChanged(); }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedInfluenceItem
        {
            get { return _selectedInfluenceItem; }
            set { _selectedInfluenceItem = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedSubTypeItem
        {
            get { return _selectedSubTypeItem; }
            set { _selectedSubTypeItem = value; OnPropertyChanged(); }
        }

        public CustomerRelationEditViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRelationRepository relationRepository, ICustomerRepository customerRepository) : base(navService, analyticsService)
        {
            _relationRepository = relationRepository;
            _customerRepository = customerRepository;
        }

        public override Task Init(CustomerRelationshipModel relation)
        {
            SelectedItem = relation;
            Fill(InfluenceCollection, _relationRepository.GetRelationinfluenceCatalog());
            Fill(SubTypeCollection, _relationRepository.GetRelationSubTypeCatalog());
            // Preselects the catalogue entry whose code equals the stored subtype; when no entry
            // matches, the selection is null.
            SelectedSubTypeItem = SubTypeCollection.FirstOrDefault(s => s.Code == relation.RelationshipSubType);
            Comment = relation.Comments;
            // IsNew alone decides the stage, and exactly one of the two flags is true after Init.
            BeginEdit = relation.IsNew;
            FinishEdit = !relation.IsNew;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Takes the customer double-tapped in the search results as the related customer.
        /// </summary>
        public async void ValidateRelation(CustomerModel customer)
        {
            if (customer == null)
                return;
            // Rejects linking the parent customer to itself, the same rule that SearchCommand
            // applies by leaving the parent out of the results.
            if (customer.ID == SelectedItem.ParentCustomerID)
            {
                await Dialogs.AlertAsync("No puede relacionar al cliente consigo mismo.", "Aviso");
                return;
            }
            SelectedItem.CustomerID = customer.ID;
            SelectedItem.CustomerType = customer.CustomerType;
            SelectedItem.CustomerName = customer.NameDescription2;
            SelectedItem.CustomerAddressLine = customer.LineAddressFull;
            SelectedItem.SpecialtyDescription = customer.Type1;
            // Raised by hand because setting properties on SelectedItem does not go through this
            // view model's SelectedItem setter.
            OnPropertyChanged(nameof(SelectedItem));
            BeginEdit = false;
            FinishEdit = true;
        }

        public Command SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new Command(() =>
                {
                    // Clears the results on every search, so blank or whitespace text leaves the
                    // list empty.
                    SearchCollection.Clear();
                    if (string.IsNullOrWhiteSpace(SearchText))
                        return;
                    // Searches by the lowercased, trimmed text and only among customers with
                    // active status.
                    var filter = new CustomerModel { NameSearch = SearchText.Trim().ToLower(), Status = Constants.STATUS_ACT };
                    foreach (var item in _customerRepository.GetCustomerList(filter).Where(s => s.ID != SelectedItem.ParentCustomerID))
                    {
                        SearchCollection.Add(item);
                    }
                }));
            }
        }

        public Command CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new Command(async () => await NavService.GoBack()));
            }
        }

        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () =>
                {
                    if (IsBusy)
                        return;
                    // A new relation gets CustomerID only through ValidateRelation, so saving
                    // before a customer is picked stops here.
                    if (string.IsNullOrEmpty(SelectedItem.CustomerID))
                    {
                        await Dialogs.AlertAsync("Seleccione el cliente a relacionar.", "Aviso");
                        return;
                    }
                    IsBusy = true;
                    try
                    {
                        // The type is always the code of the first catalogue entry. If the
                        // catalogue is empty, First throws and the catch block reports the error.
                        SelectedItem.RelationshipType = _relationRepository.GetRelationTypeCatalog().First().Code;
                        SelectedItem.RelationshipSubType = SelectedSubTypeItem?.Code;
                        SelectedItem.Comments = Comment.ToCleanString();
                        _relationRepository.SaveRelationship(SelectedItem);
                        (NavService.GetLastViewModel() as CustomerRelationMapViewModel)?.LoadData();
                        await NavService.GoBack();
                    }
                    catch (Exception ex)
                    {
                        AnalyticsService.TrackError(ex, GetKeyValuePairs("Relaciones de Cliente"));
                        await Dialogs.AlertAsync("Error: " + ex.Message);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }
    }
}
