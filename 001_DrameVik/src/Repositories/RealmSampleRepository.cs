/*
 * Reads and updates sample shipments stored in a Realm database through the inherited `_realm`
 * instance, turning stored entities into view models for shipment history, shipment details and
 * sample stock. The read methods load entities with `All<T>()` and materialize them before
 * filtering, ordering or joining in memory. The date fields of each shipment are shaped one of two
 * ways, depending on `Global.Default.ForceTimeZone`. `SaveShipment` marks a whole shipment as
 * received and adds its received quantities to the matching sample stock, all in one write
 * transaction. `SaveShipmentDetail` changes a single line.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DrameVik.Repositories
{
    public class RealmSampleRepository : RealmBaseRepository, ISampleRepository
    {
        public RealmSampleRepository() : base()
        {
        }

        /// <summary>
        /// Builds one entry per distinct active product that appears in any shipment detail, with
        /// `Available` and `Delivered` set to zero.
        /// </summary>
        public List<SampleEntryModel> GetSampleList()
        {
            List<SampleEntryModel> result = new List<SampleEntryModel>();
            List<KShipments> shipments = _realm.All<KShipments>().ToList();
            var shipmentDetails = _realm.All<KShipmentDetails>().ToList();
            var products = _realm
                                .All<KProduct>()
                                .Where(p => p.Status == "ACTV")
                             .ToList();

            // Both `SelectMany`/`DefaultIfEmpty` steps are left joins that yield null when nothing
            // matches, and the null-product filter then drops those rows. For example, shipment A
            // with lines for P1 and P2, plus shipment B with P1 and an inactive P3, groups down to
            // P1 and P2.
            var detail = shipments
                .SelectMany(
                      s => shipmentDetails.Where(sd => sd.ShipmentId == s.ShipmentId).DefaultIfEmpty(),
                      (s, sd) => new { s, sd })
                .SelectMany(
                      a => products.Where(p => p.ProductId == a.sd?.ProductId).DefaultIfEmpty(),
                      (a, p) => new { a, p })
                .Where(a => a.p != null)
                .GroupBy(a => new
                {
                    a.p.ProductId,
                    a.p.ProductName
                }, a => a.p)
                .Select(
                          grp =>
                          new { ProductId = grp.Key.ProductId, ProductName = grp.Key.ProductName }
                      );

            // `detail` is a deferred query, so the joins and grouping only run here, over the
            // lists already loaded into memory.
            foreach (var d in detail)
            {
                result.Add(new SampleEntryModel
                {
                    ProductId = d.ProductId,
                    ProductName = d.ProductName,
                    Available = 0,
                    Delivered = 0
                });
            }

            return result;
        }
        /// <summary>
        /// Copies each stored `KSampleInfo` record as it is into a model, including its stock
        /// figures.
        /// </summary>
        public List<SampleEntryModel> GetSamplesData()
        {
            var sampleList = _realm.All<KSampleInfo>().ToList();
            var r = new List<SampleEntryModel>();
            foreach (var s in sampleList)
            {
                r.Add(new SampleEntryModel
                {
                    ProductId = s.ProductId,
                    ProductName = s.ProductName,
                    Delivered = s.Delivered,
                    Available = s.Available,
                    Residual = s.Residual,
                    Recipt = s.Recipt
                });
            }
            return r;
        }
        /// <summary>
        /// An empty or null status returns every shipment; any other value keeps only exact matches
        /// on `Status`. Either way the newest `ShipmentDate` comes first.
        /// </summary>
        public List<ShipmentHistoryModel> GetList(string status = "")
        {
            List<KShipments> shipmentsList;
            if (string.IsNullOrEmpty(status))
            {
                shipmentsList = _realm
                            .All<KShipments>()
                            .ToList()
                            .OrderByDescending(o => o.ShipmentDate)
                            .ToList();
            }
            else
            {
                shipmentsList = _realm
                            .All<KShipments>()
                            .Where(s => s.Status == status)
                            .ToList()
                            .OrderByDescending(o => o.ShipmentDate)
                            .ToList();
            }


            var listModel = new List<ShipmentHistoryModel>();

            var converterPattern = Global.Default.DateFormat;
            foreach (var shipment in shipmentsList)
            {
                var eventDateDescription = "";
                // Only the status code `RECE` counts as received; every other code is shown as
                // pending, so `IsRecip` and `IsPend` are always opposites.
                var IsRecip = shipment.Status == "RECE";
                var item = new ShipmentHistoryModel
                {
                    ID = shipment.ShipmentId,
                    Status = shipment.Status,
                    StatusDescription = IsRecip ? "Recibido" : "Pendiente",
                    IsRecip = IsRecip,
                    IsPend = !IsRecip,
                    Comment = shipment.Comments
                };


                // Without forced time zones, dates are formatted from the stored offsets through
                // the `ToSafeDateTime` helpers. With forced time zones, `SetDatesUtc` fills the
                // model dates from the UTC fields, while the description still formats the raw
                // stored dates.
                if (!Global.Default.ForceTimeZone)
                {
                    if (IsRecip)
                    {
                        // `ReceptionDate.Value` is read only for received shipments, because
                        // `SaveShipment` sets `ReceptionDate` in the same write that sets `RECE`.
                        // The text joins the two dates with " - ".
                        eventDateDescription = shipment.ShipmentDate.ToSafeDateTime().ToString(converterPattern) + " - " +
                                                     shipment.ReceptionDate.Value.ToSafeDateTime2().ToString(converterPattern);
                    }
                    else
                    {
                        eventDateDescription = shipment.ShipmentDate.ToSafeDateTime().ToString(converterPattern);
                    }
                    item.EventDateDescription = eventDateDescription;
                    // In this branch the model's `ReceptionDate` is never assigned; the reception
                    // date appears only inside the description.
                    item.ShipmentDate = shipment.ShipmentDate.ToSafeDateTime2();
                }
                else
                {
                    SetDatesUtc(shipment, item);
                    if (IsRecip)
                    {
                        eventDateDescription = shipment.ShipmentDate.ToString(converterPattern) + " - " +
                                                     shipment.ReceptionDate.Value.ToString(converterPattern);
                    }
                    else
                    {
                        eventDateDescription = shipment.ShipmentDate.ToString(converterPattern);
                    }
                    item.EventDateDescription = eventDateDescription;
                }

                listModel.Add(item);
            }

            return listModel;
        }

        /// <summary>
        /// Mirrors the per-shipment mapping of `GetList` for one shipment, but without the comment.
        /// It expects exactly one shipment with that Id, since `SingleOrDefault` throws on
        /// duplicates and returns null when none matches.
        /// </summary>
        public ShipmentHistoryModel GetShipmentById(string Id)
        {
            var shipmentInfo = _realm
                            .All<KShipments>()
                            .Where(s => s.ShipmentId == Id)
                            .SingleOrDefault();

            var converterPattern = Global.Default.DateFormat;
            var eventDateDescription = "";
            var IsRecip = shipmentInfo.Status == "RECE";
            var shipment = new ShipmentHistoryModel
            {
                ID = shipmentInfo.ShipmentId,
                Status = shipmentInfo.Status,
                StatusDescription = IsRecip ? "Recibido" : "Pendiente",
                IsRecip = IsRecip,
                IsPend = !IsRecip
            };

            if (!Global.Default.ForceTimeZone)
            {
                if (IsRecip)
                {
                    eventDateDescription = shipmentInfo.ShipmentDate.ToSafeDateTime().ToString(converterPattern) + " - " +
                                                 shipmentInfo.ReceptionDate.Value.ToSafeDateTime2().ToString(converterPattern);
                }
                else
                {
                    eventDateDescription = shipmentInfo.ShipmentDate.ToSafeDateTime().ToString(converterPattern);
                }
                shipment.EventDateDescription = eventDateDescription;
                shipment.ShipmentDate = shipmentInfo.ShipmentDate.ToSafeDateTime2();
            }
            else
            {
                SetDatesUtc(shipmentInfo, shipment);

                if (IsRecip)
                {
                    eventDateDescription = shipmentInfo.ShipmentDate.ToString(converterPattern) + " - " +
                                                 shipmentInfo.ReceptionDate.Value.ToString(converterPattern);
                }
                else
                {
                    eventDateDescription = shipmentInfo.ShipmentDate.ToString(converterPattern);
                }
                shipment.EventDateDescription = eventDateDescription;
            }

            return shipment;
        }

        public ShipmentDetailModel GetShipmentDetail(string Id)
        {
            return null;
        }

        /// <summary>
        /// Returns true whether or not the shipment exists. If it is missing, the empty transaction
        /// is simply committed.
        /// </summary>
        public bool SaveShipment(string id)
        {
            // Every change below, including the stock increments and the log entry, is committed
            // together. If an exception leaves the transaction before `Commit`, disposing it
            // discards all of them.
            using (var transaction = _realm.BeginWrite())
            {
                var shipmentInfo = _realm
                            .All<KShipments>()
                            .Where(s => s.ShipmentId == id)
                            .SingleOrDefault();

                if (shipmentInfo != null)
                {
                    // One timestamp is taken and reused so that the shipment, its details and
                    // their update stamps all carry the same moment.
                    var dt = Extend.ToTimeOffset(System.DateTime.Now);

                    shipmentInfo.Status = "RECE";
                    shipmentInfo.ReceptionDate = dt;
                    shipmentInfo.StatusChangeDate = dt;
                    shipmentInfo.LastUpdated = dt;
                    shipmentInfo.ClientLastUpdated = dt;
                    // Clearing `Uploaded` marks the record as changed locally.
                    shipmentInfo.Uploaded = false;
                    // The UTC copies and the zone hour are stored only in forced time-zone mode.
                    // `SetDatesUtc` later compares `TimeZoneHour` against the device's
                    // `LocalZoneHour`.
                    if (Global.Default.ForceTimeZone)
                    {
                        var utcNow = DateTime.Now.ToUniversalTime();
                        shipmentInfo.TimeZoneHour = Global.Default.LocalZoneHour;
                        shipmentInfo.UtcReceptionDate = utcNow;
                        shipmentInfo.UtcStatusChangeDate = utcNow;
                    }
                    _realm.Add(shipmentInfo, update: true);

                    var shipmentDetailsList = _realm
                    .All<KShipmentDetails>()
                    .Where(s => s.ShipmentId == id)
                    .ToList();

                    foreach (var shipmentDetail in shipmentDetailsList)
                    {
                        // Lines the user never edited are taken as fully received. For example,
                        // shipped 10 with no received value becomes received 10, while an edited
                        // value such as 7 is kept.
                        if (!shipmentDetail.QuantityReceived.HasValue)
                        {
                            shipmentDetail.QuantityReceived = shipmentDetail.QuantityShipped;
                        }
                        shipmentDetail.ClientLastUpdated = dt;
                        shipmentDetail.LastUpdated = dt;
                        shipmentDetail.Uploaded = false;

                        _realm.Add(shipmentDetail, update: true);

                        // Expects at most one sample record per product, because `SingleOrDefault`
                        // throws on duplicates and would abort the whole transaction.
                        var sampleInfo = _realm.All<KSampleInfo>()
                                            .Where(s => s.ProductId == shipmentDetail.ProductId)
                                            .SingleOrDefault();

                        if (sampleInfo != null)
                        {
                            // Stock grows by the received quantity; for example, `Available` 5
                            // plus 3 received gives 8. Products with no sample record are skipped.
                            sampleInfo.Available = sampleInfo.Available + shipmentDetail.QuantityReceived.Value;
                            _realm.Add(sampleInfo, update: true);
                        }
                    }

                    // The log entry is written in the same transaction, keyed by the shipment id.
                    var entityName = Constants.SYNC_ACEPTAR_MUESTRAS;
                    var log = CreateEntityLog(entityName, "", shipmentInfo.ShipmentId);

                    _realm.Add(log);
                }

                transaction.Commit();
                return true;
            }
        }

        /// <summary>
        /// Returns false when no detail line has that id. Otherwise it updates the received
        /// quantity and the change stamps inside a Realm write and returns true.
        /// </summary>
        public bool SaveShipmentDetail(string id, int reciept)
        {
            var item = _realm.All<KShipmentDetails>()
                            .Where(s => s.ShipmentDetailId == id)
                            .SingleOrDefault();

            if (item != null)
            {
                var sampleInfo = _realm.All<KSampleInfo>()
                                        .Where(s => s.ProductId == item.ProductId)
                                        .SingleOrDefault();

                _realm.Write(() =>
                {
                    item.QuantityReceived = reciept;
                    // Each stamp calls `DateTime.Now` separately, so the three values can differ
                    // by a few ticks.
                    item.StatusChangeDate = Extend.ToTimeOffset(DateTime.Now);
                    item.LastUpdated = Extend.ToTimeOffset(DateTime.Now);
                    item.ClientLastUpdated = Extend.ToTimeOffset(DateTime.Now);
                    item.Uploaded = false;
                });

                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads every product once and looks up each detail's product in memory instead of
        /// querying per line.
        /// </summary>
        public List<ShipmentDetailModel> GetShipmentDetailList(string IdShipment)
        {
            var shipmentsDetailsList = _realm
                            .All<KShipmentDetails>().Where(s => s.ShipmentId == IdShipment).ToList();

            var productsList = _realm.All<KProduct>().ToList();
            var modelList = new List<ShipmentDetailModel>();
            foreach (var shipmentDetail in shipmentsDetailsList)
            {
                var productName = "";

                // A missing product leaves the name empty; two products sharing the id make
                // `SingleOrDefault` throw.
                var productInfo = productsList.Where(pp => pp.ProductId == shipmentDetail.ProductId)
                    .SingleOrDefault();

                if (productInfo != null)
                {
                    productName = productInfo.ProductName;
                }

                modelList.Add(new ShipmentDetailModel
                {
                    ShipmentId = shipmentDetail.ShipmentId,
                    ID = shipmentDetail.ShipmentDetailId,
                    ProductId = shipmentDetail.ProductId,
                    ProductName = productName,
                    QuantityShipped = shipmentDetail.QuantityShipped,
                    QuantityReceived = shipmentDetail.QuantityReceived,
                    StatusChangeDate = Extend.ToSafeDateTime(shipmentDetail.StatusChangeDate)
                });
            }
            return modelList;
        }
        /// <summary>
        /// Fills the model's shipment and reception dates from the stored UTC fields. A date is
        /// assigned only when its UTC value is present; otherwise the model keeps whatever it
        /// already held.
        /// </summary>
        private void SetDatesUtc(KShipments shipmentInfo, ShipmentHistoryModel shipment)
        {
            //Reviso el TimeZone del Shipment
            if (shipmentInfo.TimeZoneHour.HasValue && shipmentInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                // Shipments whose zone hour differs from the device's are converted with the
                // shipment's own hour offset. Shipments with no zone hour, or with the device's
                // hour, are converted with `ToSafeDateTimeFromUtc`.
                if (shipmentInfo.UtcShipmentDate.HasValue)
                {
                    shipment.ShipmentDate = shipmentInfo.UtcShipmentDate.ToSafeDateTimeCalculatingByOffset(shipmentInfo.TimeZoneHour.Value).Value;
                }

                if (shipmentInfo.UtcReceptionDate.HasValue)
                {
                    shipment.ReceptionDate = shipmentInfo.UtcReceptionDate.ToSafeDateTimeCalculatingByOffset(shipmentInfo.TimeZoneHour.Value).Value;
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
                    shipment.ReceptionDate = shipmentInfo.UtcReceptionDate.ToSafeDateTimeFromUtc();
                }
            }
        }
    }
}
