/*
 * Fills one read-only list with a customer's relationships each time Init runs: first those where
 * the customer is the parent, then those where it is the child. Items is cleared first, so
 * returning to the screen does not duplicate rows, and nothing here edits or saves a relationship.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Read-only grid of a customer's relations and affiliations (CustomerRelationshipsPage).
    /// </summary>
    public class CustomerRelationshipsViewModel : BaseViewModel<CustomerModel>
    {
        private readonly ICustomerRelationRepository _relationRepository;

        public ObservableCollection<CustomerRelationshipModel> Items { get; } = new ObservableCollection<CustomerRelationshipModel>();

        public CustomerRelationshipsViewModel(INavService navService, ICustomerRelationRepository relationRepository) : base(navService)
        {
            _relationRepository = relationRepository;
        }

        /// <summary>
        /// Every load queries the repository again, so the list reflects the stored relations at
        /// the moment of navigation.
        /// </summary>
        public override Task Init(CustomerModel customer)
        {
            Items.Clear();
            foreach (var item in _relationRepository.GetCustomerRelationships(customer.ID))
            {
                Items.Add(item);
            }
            foreach (var item in _relationRepository.GetCustomerRelationshipsAsAChild(customer.ID))
            {
                Items.Add(item);
            }
            return Task.CompletedTask;
        }
    }
}
