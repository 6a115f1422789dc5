using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// The shipment members that the sample and the promotional material repositories share, so one
    /// pair of shipment view models serves both.
    /// </summary>
    public interface IShipmentRepository
    {
        bool SaveShipment(string id);
        bool SaveShipmentDetail(string id, int reciept);
        List<ShipmentDetailModel> GetShipmentDetailList(string IdShipment);
        ShipmentHistoryModel GetShipmentById(string Id);
    }
}
