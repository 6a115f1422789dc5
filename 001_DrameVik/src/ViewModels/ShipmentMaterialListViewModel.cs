using System.Collections.Generic;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The products of one promotional material shipment; accepting it adds them to the material stock.
    /// </summary>
    public class ShipmentMaterialListViewModel : ShipmentListViewModel
    {
        public ShipmentMaterialListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IPromoMaterialRepository repository)
            : base(navService, analyticsService, repository, "Aceptar envío de material")
        {
        }

        protected override void OpenDetail(ShipmentDetailModel item)
        {
            NavService.NavigateTo<ShipmentMaterialDetailViewModel, ShipmentDetailModel, bool>(item, IsEditable);
        }
    }
}
