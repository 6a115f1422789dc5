using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One product of a promotional material shipment: records the quantity actually received.
    /// </summary>
    public class ShipmentMaterialDetailViewModel : ShipmentDetailViewModel
    {
        public ShipmentMaterialDetailViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IPromoMaterialRepository repository)
            : base(navService, analyticsService, repository, "Registrar material recibido")
        {
        }
    }
}
