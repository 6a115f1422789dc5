using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One product of a sample shipment: records the quantity actually received.
    /// </summary>
    public class ShipmentSampleDetailViewModel : ShipmentDetailViewModel
    {
        public ShipmentSampleDetailViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISampleRepository repository)
            : base(navService, analyticsService, repository, "Registrar muestra recibida")
        {
        }
    }
}
