/*
 * Edits one influence-map entry in place. Init receives the model, fills the four catalogue lists
 * from the relation repository and preselects each picker by matching the stored code. Picker and
 * comment values stay in this view model until SaveCommand writes them back onto the model. Saving
 * then checks the name, cleans the text fields, stores the entry, refreshes the previous screen
 * when it is the relation map and goes back.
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
    /// New or edited entry of a customer's influence map ("Red y Vínculos", CustomerMapEditPage),
    /// saved through the repository with its sync-log row.
    /// </summary>
    public class CustomerMapEditViewModel : BaseViewModel<CustomerPoliticalMapModel>
    {
        private readonly ICustomerRelationRepository _relationRepository;
        /// <summary>
        /// Init keeps the instance it is passed, so the values written at save time land on the
        /// caller's object.
        /// </summary>
        private CustomerPoliticalMapModel _selectedItem;
        private UserCatalogInfo _selectedPositionItem;
        private UserCatalogInfo _selectedAreaItem;
        private UserCatalogInfo _selectedDecisionItem;
        private UserCatalogInfo _selectedContactItem;
        private UserCatalogInfo _selectedStyleItem;
        private string _commentInteres;
        private string _otherInfo;
        /// <summary>
        /// Each command is created on first access and reused after that.
        /// </summary>
        private Command _cancelCommand;
        private Command _saveCommand;

        /// <summary>
        /// The position and area lists depend on the entry's customer type; the decision and style
        /// lists do not.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> PositionCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<UserCatalogInfo> AreaCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<UserCatalogInfo> DecisionCollection { get; } = new ObservableCollection<UserCatalogInfo>();
        public ObservableCollection<UserCatalogInfo> StyleCollection { get; } = new ObservableCollection<UserCatalogInfo>();

        /// <summary>
        /// "Persona de Contacto" is a yes/no choice; no catalogue exists for it.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> ContactCollection { get; } = new ObservableCollection<UserCatalogInfo>
        {
            new UserCatalogInfo { Code = "SI", Description = "Sí" },
            new UserCatalogInfo { Code = "NO", Description = "No" }
        };

        public CustomerPoliticalMapModel SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Each setter raises PropertyChanged even when the value has not changed.
        /// </summary>
        public UserCatalogInfo SelectedPositionItem
        {
            get { return _selectedPositionItem; }
            set { _selectedPositionItem = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedAreaItem
        {
            get { return _selectedAreaItem; }
            set { _selectedAreaItem = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedDecisionItem
        {
            get { return _selectedDecisionItem; }
            set { _selectedDecisionItem = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedContactItem
        {
            get { return _selectedContactItem; }
            set { _selectedContactItem = value; OnPropertyChanged(); }
        }

        public UserCatalogInfo SelectedStyleItem
        {
            get { return _selectedStyleItem; }
            set { _selectedStyleItem = value; OnPropertyChanged(); }
        }

        public string CommentInteres
        {
            get { return _commentInteres; }
            set { _commentInteres = value; OnPropertyChanged(); }
        }

        public string OtherInfo
        {
            get { return _otherInfo; }
            set { _otherInfo = value; OnPropertyChanged(); }
        }

        public CustomerMapEditViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRelationRepository relationRepository) : base(navService, analyticsService)
        {
            _relationRepository = relationRepository;
        }

        /// <summary>
        /// Runs synchronously; the task it returns is already complete.
        /// </summary>
        public override Task Init(CustomerPoliticalMapModel item)
        {
            SelectedItem = item;
            Fill(PositionCollection, _relationRepository.GetMapPositionCatalog(item.CustomerType));
            Fill(AreaCollection, _relationRepository.GetMapAreaCatalog(item.CustomerType));
            Fill(DecisionCollection, _relationRepository.GetMapDecisionCatalog());
            Fill(StyleCollection, _relationRepository.GetMapStyleCatalog());
            // A null code, or one with no match in its list, leaves that picker empty, and saving
            // then stores a null code for it.
            SelectedPositionItem = PositionCollection.FirstOrDefault(s => s.Code == item.Position);
            SelectedAreaItem = AreaCollection.FirstOrDefault(s => s.Code == item.Area);
            SelectedDecisionItem = DecisionCollection.FirstOrDefault(s => s.Code == item.Decision);
            SelectedStyleItem = StyleCollection.FirstOrDefault(s => s.Code == item.Style);
            // A contact choice is preselected only when ContactPeople is SI or NO.
            SelectedContactItem = ContactCollection.FirstOrDefault(s => s.Code == item.ContactPeople);
            CommentInteres = item.Interest;
            OtherInfo = item.OtherInfo;
            return Task.CompletedTask;
        }

        public Command CancelCommand
        {
            get
            {
                // Cancel goes back without writing anything back and does not check IsBusy.
                return _cancelCommand ?? (_cancelCommand = new Command(async () => await NavService.GoBack()));
            }
        }

        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () =>
                {
                    // IsBusy ignores further taps while a save is running. The name check runs
                    // before IsBusy is set.
                    if (IsBusy)
                        return;
                    // A null, empty or whitespace-only name stops the save with an alert; no other
                    // field is required.
                    if (string.IsNullOrWhiteSpace(SelectedItem.Name))
                    {
                        await Dialogs.AlertAsync("Capture el nombre.", "Aviso");
                        return;
                    }
                    IsBusy = true;
                    try
                    {
                        SelectedItem.Name = SelectedItem.Name.ToCleanString();
                        // An empty picker stores a null code, so clearing a choice clears it on
                        // the entry.
                        SelectedItem.Position = SelectedPositionItem?.Code;
                        SelectedItem.Area = SelectedAreaItem?.Code;
                        SelectedItem.Decision = SelectedDecisionItem?.Code;
                        SelectedItem.Style = SelectedStyleItem?.Code;
                        SelectedItem.ContactPeople = SelectedContactItem?.Code;
                        SelectedItem.Interest = CommentInteres.ToCleanString();
                        SelectedItem.OtherInfo = OtherInfo.ToCleanString();
                        // The model already holds the new values at this point. If this call
                        // throws, the error is tracked and shown and the page stays open. On
                        // success, the previous page's view model is reloaded, but only when it is
                        // a CustomerRelationMapViewModel, before this page is popped.
                        _relationRepository.SaveCustomerMap(SelectedItem);
                        (NavService.GetLastViewModel() as CustomerRelationMapViewModel)?.LoadData();
                        await NavService.GoBack();
                    }
                    catch (Exception ex)
                    {
                        // The error is tagged with the section name for analytics, then its
                        // message is shown to the user.
                        AnalyticsService.TrackError(ex, GetKeyValuePairs("Red y Vínculos"));
                        await Dialogs.AlertAsync("Error: " + ex.Message);
                    }
                    finally
                    {
                        // IsBusy is cleared whether saving succeeded or failed, so the button
                        // works again after an error.
                        IsBusy = false;
                    }
                }));
            }
        }
    }
}
