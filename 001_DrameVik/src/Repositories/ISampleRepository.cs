/*
 * Extends IShipmentRepository for samples with nearly the same members as
 * IPromoMaterialRepository. Here GetList takes a status that defaults to an empty string, and two
 * sample-list queries are added.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface ISampleRepository : IShipmentRepository
    {
        List<SampleEntryModel> GetSampleList();
        List<SampleEntryModel> GetSamplesData();
        List<ShipmentHistoryModel> GetList(string status = "");
        ShipmentDetailModel GetShipmentDetail(string Id);

        bool SaveShipment(string id);
        bool SaveShipmentDetail(string id, int reciept);

        List<ShipmentDetailModel> GetShipmentDetailList(string IdShipment);
        ShipmentHistoryModel GetShipmentById(string Id);
    }


}
