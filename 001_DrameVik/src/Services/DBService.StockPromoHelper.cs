/*
 * Reads and writes the local Realm tables behind samples, materials, promo helpers and a few
 * single-row records. The single-row lookups return the login, territory or system user, and
 * system rules are turned into BRuleModel values. The sample and material saves each open their
 * own Realm instance with a fixed schema version and replace the whole table in one transaction.
 * The promo helper saves match server rows to local rows by ID inside one write transaction. Each
 * row's Deleted value decides whether it is added, updated or removed, and the counts are logged
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Newtonsoft.Json;
using Realms;
using Xamarin.Forms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    { 
        public Models.BRuleModel GetSystemRuleById(string ID)
        {
            // SingleOrDefault throws if more than one rule shares this ID. An unknown ID gives
            // a model with default fields, as RealmBaseRepository.GetSystemRuleById gives.
            var val = realm.All<Models.KSystemRules>().Where(s => s.SystemRuleId == ID).SingleOrDefault();
            if (val == null)
                return new Models.BRuleModel();
            var rule = new Models.BRuleModel
            {
                ID = val.SystemRuleId,
                Value = val.Value ?? 0
            };
            return rule;
        }

        public Models.KTerritory GetTerritoryInfo()
        {
            // ToList loads every row and Take(1) keeps at most one, so SingleOrDefault gives the
            // first territory or null and never throws when several rows exist.
            var territories = realm.All<Models.KTerritory>().ToList().Take(1).SingleOrDefault();
            return territories;
        }
        public Models.KLoginInfo GetLoginInfo()
        {
            // SingleOrDefault yields null when no login is stored and throws if more than one row
            // exists.
            var info = realm.All<Models.KLoginInfo>().SingleOrDefault();
            return info;
        }
        /// <summary>
        /// Replaces every stored sample row with the given list: the old rows are removed and the
        /// new ones added in the same transaction, so a failure before Commit leaves the old table
        /// in place. An empty list leaves the table empty.
        /// </summary>
        public void SaveSampleData(List<SampleEntryModel> data)
        {
            var config = new Realms.RealmConfiguration();
            config.SchemaVersion = 57;
            // This local realm shadows the class field, so the write goes through a separate
            // instance opened with schema version 57 rather than the shared one.
            var realm = Realms.Realm.GetInstance(config);
            using (var write = realm.BeginWrite())
            {
                realm.RemoveAll<Models.KSampleInfo>();
                foreach (var item in data)
                {
                    var sp = new KSampleInfo();
                    sp.ProductId = item.ProductId;
                    sp.ProductName = item.ProductName;
                    sp.Delivered = item.Delivered;
                    sp.Available = item.Available;
                    sp.Residual = item.Residual;
                    sp.Recipt = item.Recipt;
                    // Stamped from DateTime.Now as each row is built, so rows in one batch can
                    // carry slightly different times.
                    sp.LastUpdated = DateTime.Now.ToTimeOffset();

                    realm.Add(sp);
                }
                write.Commit();
            }
        }
        /// <summary>
        /// Both tables are cleared first inside the transaction, so the local lists read afterwards
        /// are empty and every row takes the not-found branch. Rows without a Deleted value are
        /// added, rows with one are skipped, and the delete and update counts stay zero. Nothing is
        /// saved unless Commit is reached.
        /// </summary>
        public void SavePromoHelperData(PromoHelperInfo info)
        {
            var nAdd = 0;
            var nUpdate = 0;
            var nDelete = 0;
            using (var write = realm.BeginWrite())
            {
                realm.RemoveAll<Models.KPromoHelper>();
                realm.RemoveAll<Models.KPromoHelperDetails>();

                var localpromohelper = realm.All<Models.KPromoHelper>().ToList();
                Write("PromoHelper en la BD local: " + localpromohelper.Count.ToString());
                Write("--PromoHelper en el server:" + info.PromoHelperArray.Length.ToString());
                nAdd = 0; nUpdate = 0; nDelete = 0;
                foreach (var row in info.PromoHelperArray)
                {
                    if (!localpromohelper.Any(x => x.PromoHelperId == row.PromoHelperId))
                    {
                        if (!row.Deleted.HasValue)
                        {
                            // Passing false inserts without updating, so Realm throws when the
                            // type has a primary key and that key is already present, for example
                            // when two server rows share one ID.
                            realm.Add(row, false);
                            nAdd++;
                            continue;
                        }
                    }
                    else
                    {
                        if (row.Deleted.HasValue)
                        {
                            var item = localpromohelper.Where(s => s.PromoHelperId == row.PromoHelperId).SingleOrDefault();
                            if (item != null)
                            {
                                realm.Remove(item);
                                nDelete++;
                            }
                        }
                        else
                        {
                            // Passing true upserts: an object with the same primary key is
                            // overwritten with the server values.
                            realm.Add(row, true);
                            nUpdate++;
                        }
                    }
                }
                Write($"PromoHelper, Agregar :{nAdd},Eliminar:{nDelete},Actualizar:{nUpdate}");
                var localpromohelpdetails = realm.All<Models.KPromoHelperDetails>().ToList();
                Write("PromoHelperDetails en la BD local: " + localpromohelper.Count.ToString());
                Write("--PromoHelperDetails en el server:" + info.PromoHelperDetailArray.Length.ToString());
                nAdd = 0; nUpdate = 0; nDelete = 0;
                foreach (var row in info.PromoHelperDetailArray)
                {
                    if (!localpromohelpdetails.Any(x => x.PromoHelperDetailsId == row.PromoHelperDetailsId))
                    {
                        if (!row.Deleted.HasValue)
                        {
                            realm.Add(row, false);
                            nAdd++;
                            continue;
                        }
                    }
                    else
                    {
                        if (row.Deleted.HasValue)
                        {
                            var item = localpromohelpdetails.Where(s => s.PromoHelperDetailsId == row.PromoHelperDetailsId).SingleOrDefault();
                            if (item != null)
                            {
                                realm.Remove(item);
                                nDelete++;
                            }
                        }
                        else
                        {
                            realm.Add(row, true);
                            nUpdate++;
                        }
                    }
                }
                Write($"PromoHelperDetails, Agregar :{nAdd},Eliminar:{nDelete},Actualizar:{nUpdate}");
                
                write.Commit();
            }
        }
        /// <summary>
        /// Builds a PromoHelperInfo holding the single helper for a product plus its details, or
        /// returns null when none exists. ProductId is stored as text, so 42 is matched as "42",
        /// and SingleOrDefault throws if two helpers share that product.
        /// </summary>
        public PromoHelperInfo GetPromoHelper(int IdProduct)
        {
            var data = new PromoHelperInfo();
            var row = realm.All<Models.KPromoHelper>().Where(p => p.ProductId == IdProduct.ToString()).SingleOrDefault();
            if (row != null)
            {
                var sIdDetails = row.PromoHelperId;
                // Details belong to the helper through PromoHelperId, and an empty result still
                // gives an empty array rather than null.
                var promoHelperDetails = realm.All<Models.KPromoHelperDetails>().Where(s => s.PromoHelperId == sIdDetails).ToList();
                var aPromoHelper = new List<Models.KPromoHelper>();
                aPromoHelper.Add(row);
                data.PromoHelperArray = aPromoHelper.ToArray();
                data.PromoHelperDetailArray = promoHelperDetails.ToArray();
                return data;
            }
            return null;
           
        }
        /// <summary>
        /// Merges detail rows into the table without clearing it. An unknown ID without Deleted is
        /// added, and an unknown ID with Deleted is ignored and not counted. A known ID with
        /// Deleted is removed, and a known ID without Deleted is overwritten. Lookups use a
        /// snapshot taken at the start, so two server rows with the same new ID both take the add
        /// path.
        /// </summary>
        public void SavePromoHelperDetail(PromoHelperInfo info)
        {
            var nAdd = 0;
            var nUpdate = 0;
            var nDelete = 0;
            using (var write = realm.BeginWrite())
            {
                var localpromohelpdetails = realm.All<Models.KPromoHelperDetails>().ToList();
                nAdd = 0; nUpdate = 0; nDelete = 0;
                foreach (var row in info.PromoHelperDetailArray)
                {
                    if (!localpromohelpdetails.Any(x => x.PromoHelperDetailsId == row.PromoHelperDetailsId))
                    {
                        if (!row.Deleted.HasValue)
                        {
                            realm.Add(row, false);
                            nAdd++;
                            continue;
                        }
                    }
                    else
                    {
                        if (row.Deleted.HasValue)
                        {
                            // SingleOrDefault throws if the snapshot holds two details with this
                            // ID.
                            var item = localpromohelpdetails.Where(s => s.PromoHelperDetailsId == row.PromoHelperDetailsId).SingleOrDefault();
                            if (item != null)
                            {
                                realm.Remove(item);
                                nDelete++;
                            }
                        }
                        else
                        {
                            realm.Add(row, true);
                            nUpdate++;
                        }
                    }
                }
                Write($"PromoHelperDetails, Agregar :{nAdd},Eliminar:{nDelete},Actualizar:{nUpdate}");
                write.Commit();
            }
        }
        /// <summary>
        /// Uses the same replace-all flow as SaveSampleData, writing KMaterialInfo rows from the
        /// same SampleEntryModel input through its own Realm instance.
        /// </summary>
        public void SaveMaterialData(List<SampleEntryModel> data)
        {
            var config = new Realms.RealmConfiguration();
            config.SchemaVersion = 57;
            var realm = Realms.Realm.GetInstance(config);
            using (var write = realm.BeginWrite())
            {
                realm.RemoveAll<Models.KMaterialInfo>();
                foreach (var item in data)
                {
                    var sp = new KMaterialInfo();
                    sp.ProductId = item.ProductId;
                    sp.ProductName = item.ProductName;
                    sp.Delivered = item.Delivered;
                    sp.Available = item.Available;
                    sp.Residual = item.Residual;
                    sp.Recipt = item.Recipt;
                    sp.LastUpdated = DateTime.Now.ToTimeOffset();

                    realm.Add(sp);
                }
                write.Commit();
            }
        }
        public Models.KSystemUsers GetSystemUser()
        {
            // Returns the only stored system user, or null if there is none, and throws if more
            // than one row exists.
            var territories = realm.All<Models.KSystemUsers>().SingleOrDefault();
            return territories;
        }
    }
}
