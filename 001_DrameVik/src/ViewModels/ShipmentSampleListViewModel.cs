using System.Collections.Generic;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The products of one sample shipment; accepting it adds them to the sample stock.
    /// </summary>
    public class ShipmentSampleListViewModel : ShipmentListViewModel
    {
        public ShipmentSampleListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISampleRepository repository)
            : base(navService, analyticsService, repository, "Aceptar envío de muestras")
        {
        }

        protected override void OpenDetail(ShipmentDetailModel item)
        {
            NavService.NavigateTo<ShipmentSampleDetailViewModel, ShipmentDetailModel, bool>(item, IsEditable);
        }
    }
}
