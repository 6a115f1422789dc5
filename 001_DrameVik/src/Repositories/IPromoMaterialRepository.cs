/*
 * Extends IShipmentRepository with promotional-material queries and saves: shipment history lists,
 * detail lookups by id, and saves that take an id and, for details, an int reciept value.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IPromoMaterialRepository : IShipmentRepository
    {
        List<MaterialEntryModel> GetPromotionalMaterialData();
        List<ShipmentHistoryModel> GetList();
        ShipmentDetailModel GetShipmentDetail(string Id);

        bool SaveShipment(string id);
        bool SaveShipmentDetail(string id,int reciept);

        List<ShipmentDetailModel> GetShipmentDetailList(string IdShipment);
        ShipmentHistoryModel GetShipmentById(string Id);
    }


}
