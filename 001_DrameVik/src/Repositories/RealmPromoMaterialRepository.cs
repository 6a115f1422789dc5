/*
 * Reads promotional material stock and material shipments from the shared Realm instance and turns
 * them into view models, and records the receipt of shipments. GetList and GetShipmentById build
 * the same history model: a record whose status is "RECE" counts as received, and the dates come
 * either from the stored local values or, when the global ForceTimeZone flag is set, from the UTC
 * fields through SetDatesUtc. SaveShipment and SaveShipmentDetail are the write paths. Both stamp
 * update times and reset the upload flag on what they change. SaveShipment also raises material
 * stock and writes a sync log entry.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Repositories
{
    public class RealmPromoMaterialRepository:RealmBaseRepository, IPromoMaterialRepository
    {
        public RealmPromoMaterialRepository()
        {
        }

        /// <summary>
        /// Copies each KMaterialInfo record field by field into a new MaterialEntryModel. The
        /// result is an empty list when no material is stored.
        /// </summary>
        public List<MaterialEntryModel> GetPromotionalMaterialData()
        {
            var materials = _realm.All<KMaterialInfo>().ToList();
            List<MaterialEntryModel> materialList = new List<MaterialEntryModel>();
            foreach (var c in materials)
            {
                materialList.Add(new MaterialEntryModel
                {
                    ProductId = c.ProductId,
                    ProductName=c.ProductName,
                    Delivered=c.Delivered,
                    Available=c.Available,
                    Residual=c.Residual,
                    Recipt=c.Recipt
                });
            }
            return materialList;
        }


        /// <summary>
        /// Builds one history entry per stored shipment, in the order the realm returns them.
        /// EventDateDescription is the shipment date alone while pending, or "shipment - reception"
        /// once received.
        /// </summary>
        public List<ShipmentHistoryModel> GetList()
        {
            var lists = _realm.All<KShipmentsMaterial>().ToList();
            List<ShipmentHistoryModel> shipmentData = new List<ShipmentHistoryModel>();
            var dateFormatN = Global.Default.DateFormat;
            foreach (var r in lists)
            {
                var eventDateTxt = "";
                // Only the exact status "RECE" counts as received. Any other value, including
                // null, yields "Pendiente" and IsPend true.
                var isRecep = r.Status == "RECE";

                 var shipment =  new ShipmentHistoryModel
                     {
                         ID = r.ShipmentMaterialId,
                         Status = r.Status,
                         StatusDescription = isRecep ? "Recibido" : "Pendiente",
                         IsRecip = isRecep,
                         IsPend = !isRecep,
                         Comment = r.Comments
                     };

                // Without the forced time zone, both dates are converted by the safe conversion
                // helpers, and only ShipmentDate is copied to the model. For a received shipment,
                // ReceptionDate.Value expects a stored reception date.
                if (!Global.Default.ForceTimeZone)
                {
                    if (isRecep)
                    {
                        eventDateTxt = r.ShipmentDate.ToSafeDateTime().ToString(dateFormatN) + " - " + r.ReceptionDate.Value.ToSafeDateTime2().ToString(dateFormatN);
                    }
                    else
                    {
                        eventDateTxt = r.ShipmentDate.ToSafeDateTime().ToString(dateFormatN);
                    }
                    shipment.EventDateDescription = eventDateTxt;
                    shipment.ShipmentDate = r.ShipmentDate.ToSafeDateTime2();
                }
                else
                {
                    // Fills the model's ShipmentDate and ReceptionDate from the UTC fields. The
                    // description text below still formats the stored ShipmentDate and
                    // ReceptionDate directly.
                    SetDatesUtc(r, shipment);

                    if (isRecep)
                    {
                        
                        eventDateTxt = r.ShipmentDate.ToString(dateFormatN) + " - " + r.ReceptionDate.Value.ToString(dateFormatN);
                    }
                    else
                    {
                        eventDateTxt = r.ShipmentDate.ToString(dateFormatN);
                    }

                    shipment.EventDateDescription = eventDateTxt;
                }
                shipmentData.Add(shipment);
             }


            return shipmentData;
        }

        /// <summary>
        /// Returns null for any id. Detail rows are read through GetShipmentDetailList.
        /// </summary>
        public ShipmentDetailModel GetShipmentDetail(string Id)
        {
            return null;
        }

        /// <summary>
        /// Marks one shipment as received and applies its quantities to stock, all inside one write
        /// transaction. Returns true whether or not a shipment with the id exists.
        /// </summary>
        public bool SaveShipment(string id)
        {
            using (var trans = _realm.BeginWrite())
            {
                var activity = _realm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == id).SingleOrDefault();
                if (activity != null)
                {
                    // One timestamp is shared by the reception, status-change and update fields of
                    // the shipment and of every detail row, so they all match exactly.
                    var clientLastUpdated = DateTime.Now.ToTimeOffset();
                    activity.Status = "RECE";
                    activity.ReceptionDate = clientLastUpdated;
                    activity.StatusChangeDate = clientLastUpdated;
                    activity.LastUpdated = clientLastUpdated;
                    activity.ClientLastUpdated = clientLastUpdated;
                    activity.Uploaded = false;
                    // With the forced time zone, the UTC moment and the local zone hour are stored
                    // as well. SetDatesUtc later reads them to rebuild local dates.
                    if (Global.Default.ForceTimeZone)
                    {
                        var date = DateTime.Now.ToUniversalTime();
                        activity.TimeZoneHour = Global.Default.LocalZoneHour;
                        activity.UtcReceptionDate = date;
                        activity.UtcStatusChangeDate = date;
                    }


                    _realm.Add(activity, true);
                    foreach (var item in _realm.All<KShipmentMaterialDetails>().Where(s => s.ShipmentMaterialId == id).ToList())
                    {
                        // A detail with no recorded received quantity is taken as fully received.
                        // For example, 4 shipped and null received becomes 4 received.
                        if (item.QuantityReceived == null)
                        {
                            item.QuantityReceived = item.QuantityShipped;
                        }
                        item.ClientLastUpdated = clientLastUpdated;
                        item.LastUpdated = clientLastUpdated;
                        item.Uploaded = false;

                        _realm.Add(item, true);

                        // Adds the received quantity to the product's available stock. For
                        // example, Available 10 with 4 received becomes 14. A product without a
                        // KMaterialInfo row is left unchanged.
                        var enty = _realm.All<KMaterialInfo>().Where(s => s.ProductId == item.ProductId).SingleOrDefault();
                        if (enty != null)
                        {
                            enty.Available = enty.Available + item.QuantityReceived.Value;
                            _realm.Add(enty, true);
                        }
                    }




                    // Queues a sync log entry for the accepted shipment, keyed by its id. It is
                    // added with update set to false.
                    var entityType = Constants.SYNC_ACEPTAR_MATERIAL;
                    var savedEntityLog = CreateEntityLog(entityType, "", activity.ShipmentMaterialId, null);
                    _realm.Add(savedEntityLog, false);

                }
                // Nothing is saved until this commit. If an exception is thrown earlier, disposing
                // the uncommitted Realm transaction discards the changes.
                trans.Commit();
                return true;
            }

        }
        /// <summary>
        /// Records a received quantity for a single detail row by its detail id. It returns false,
        /// and writes nothing, when no row has that id. Unlike SaveShipment, it sets Uploaded to
        /// null and does not change stock.
        /// </summary>
        public bool SaveShipmentDetail(string id, int reciept)
        {
            var shipmetDetail = _realm.All<KShipmentMaterialDetails>().Where(s => s.ShipmentMaterialDetailId == id).SingleOrDefault();
            if (shipmetDetail != null)
            {
                _realm.Write(() =>
                {
                    shipmetDetail.QuantityReceived = reciept;
                    shipmetDetail.StatusChangeDate = DateTime.Now.ToTimeOffset();
                    shipmetDetail.LastUpdated = DateTime.Now.ToTimeOffset();
                    shipmetDetail.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                    shipmetDetail.Uploaded = null;
                });

                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the same history model as GetList for a single shipment id. It leaves Comment
        /// unset.
        /// </summary>
        public ShipmentHistoryModel GetShipmentById(string Id)
        {
            var shipment = _realm.All<KShipmentsMaterial>().Where(s => s.ShipmentMaterialId == Id).SingleOrDefault();
            var dateFormatN = Global.Default.DateFormat;
             var eventDateTxt = "";
             var isRecep = shipment.Status == "RECE";

             var shipmentR= new ShipmentHistoryModel
                 {
                     ID = shipment.ShipmentMaterialId,
                     Status = shipment.Status,
                     StatusDescription = isRecep ? "Recibido" : "Pendiente",
                     IsRecip = isRecep,
                     IsPend = !isRecep
                 };

            if (!Global.Default.ForceTimeZone)
            {

                if (isRecep)
                {
                    eventDateTxt = shipment.ShipmentDate.ToSafeDateTime().ToString(dateFormatN) + " - " + shipment.ReceptionDate.Value.ToSafeDateTime2().ToString(dateFormatN);
                }
                else
                {
                    eventDateTxt = shipment.ShipmentDate.ToSafeDateTime().ToString(dateFormatN);
                }
                shipmentR.EventDateDescription = eventDateTxt;
                shipmentR.ShipmentDate = shipment.ShipmentDate.ToSafeDateTime2();
            }
            else
            {
                SetDatesUtc(shipment, shipmentR);
                if (isRecep)
                {

                    eventDateTxt = shipment.ShipmentDate.ToString(dateFormatN) + " - " + shipment.ReceptionDate.Value.ToString(dateFormatN);
                }
                else
                {
                    eventDateTxt = shipment.ShipmentDate.ToString(dateFormatN);
                }


                shipmentR.EventDateDescription = eventDateTxt;

            }

            return shipmentR;

        }
        /// <summary>
        /// Loads every product once and matches names in memory for each detail of the shipment. A
        /// detail whose product is not found gets an empty ProductName.
        /// </summary>
        public List<ShipmentDetailModel> GetShipmentDetailList(string IdShipment)
        {
            var shipmetails = _realm.All<KShipmentMaterialDetails>().Where(s =>s.ShipmentMaterialId == IdShipment).ToList();

            var prodDb = _realm.All<KProduct>().ToList();


            List<ShipmentDetailModel> shipmentdetail = new List<ShipmentDetailModel>();

            foreach (var d in shipmetails)
            {
                var prodN = "";
                // SingleOrDefault throws if two products share the same ProductId.
                var prod = prodDb.Where(pp => pp.ProductId == d.ProductId).SingleOrDefault();
                if (prod != null)
                {
                    prodN = prod.ProductName;
                }

                shipmentdetail.Add(new ShipmentDetailModel
                {
                    ShipmentId = d.ShipmentMaterialId,
                    ID = d.ShipmentMaterialDetailId,
                    ProductId = d.ProductId,
                    ProductName = prodN,
                    QuantityShipped = d.QuantityShipped,
                    QuantityReceived=d.QuantityReceived,
                    StatusChangeDate=d.StatusChangeDate.ToSafeDateTime()
                });
            }


            return shipmentdetail;
        }


        /// <summary>
        /// If the record carries a zone hour that differs from the device's LocalZoneHour, the UTC
        /// values are shifted by the record's own hour. For example, record -5 and local -3 uses
        /// the -5 offset. Otherwise, including when no zone hour is stored, they are converted from
        /// UTC by ToSafeDateTimeFromUtc. Missing UTC values leave the model's dates untouched.
        /// </summary>
        private void SetDatesUtc(KShipmentsMaterial shipmentInfo, ShipmentHistoryModel shipment)
        {
            if (shipmentInfo.TimeZoneHour.HasValue && shipmentInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                if (shipmentInfo.UtcShipmentDate.HasValue)
                {
                    shipment.ShipmentDate = shipmentInfo.UtcShipmentDate.ToSafeDateTimeCalculatingByOffset(shipmentInfo.TimeZoneHour.Value).Value;
                }

                if (shipmentInfo.UtcReceptionDate.HasValue)
                {
                    shipment.ReceptionDate = shipmentInfo.UtcReceptionDate.ToSafeDateTimeCalculatingByOffset( shipmentInfo.TimeZoneHour.Value).Value;
                }
            }
            else
            {
                if (shipmentInfo.UtcShipmentDate.HasValue)
                {
                    shipment.ShipmentDate = shipmentInfo.UtcShipmentDate.ToSafeDateTimeFromUtc().Value;
                }

                if (shipmentInfo.UtcReceptionDate.HasValue)
                {
                    shipment.ReceptionDate = shipmentInfo.UtcReceptionDate.ToSafeDateTimeFromUtc().Value;
                }
            }
        }
    }
}
