/*
 * Reuses the whole status-request flow of CustomerStatusViewModel and replaces only its three
 * hooks: reasons come from the activation catalogue, SaveRequest stores a reactivation for the
 * bound customer, and DoneText confirms it. When SaveReactivation returns false, the base class
 * shows its not-found alert and stays on the page.
 */
using System.Collections.Generic;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Reactivation request (CustomerReactivatePage): the same screen as the deactivation, with
    /// the activation reasons and SaveReactivation.
    /// </summary>
    public class CustomerReactivateViewModel : CustomerStatusViewModel
    {
        public CustomerReactivateViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRepository customerRepository) : base(navService, analyticsService, customerRepository)
        {
        }

        protected override List<UserCatalogInfo> LoadReasons(string customerType)
        {
            return _customerRepository.GetActivationCatalog(customerType);
        }

        protected override bool SaveRequest(string reason, string comment)
        {
            // SelectedItem is set by the base Init, so this runs only after Init has bound a
            // customer.
            return _customerRepository.SaveReactivation(SelectedItem.ID, reason, comment);
        }

        protected override string DoneText => "La solicitud de reactivación se guardó y se enviará en la próxima sincronización.";
    }
}
