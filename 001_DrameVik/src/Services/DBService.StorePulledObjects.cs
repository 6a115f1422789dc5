/*
 * Writes a whole pulled sync payload into the local Realm database inside one write transaction.
 * SaveSyncObject picks a Realm instance, opens the transaction and hands each array of the payload
 * to a local generic helper. By reflection on PrimaryKeyAttribute, the helper decides per element
 * type whether rows are upserted by key or whether the stored table is emptied and refilled. The
 * transaction is committed only after every array has gone through the helper, so the database
 * holds either its earlier contents or the whole pull.
 */
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Stores a pull in one write: every object of every array is added, or replaces the
        /// stored one with the same primary key. A null pull stores nothing.
        /// </summary>
        public void SaveSyncObject(SyncArray data)
        {
            if (data == null)
                return;

            // The choice depends only on whether otherRealm is non-null: when it is set, a fresh
            // instance is opened from config, and otherwise the shared realm field is written
            // through. The value of otherRealm itself is not used here.
            Realm db = otherRealm != null ? Realm.GetInstance(config) : realm;
            // If any Store call throws, Commit is never reached, and disposing the uncommitted
            // transaction discards every row written so far. A failed pull therefore leaves the
            // database as it was before the call.
            using (var transaction = db.BeginWrite())
            {
                // A type without a primary key can't be matched row by row, so the rows pulled
                // replace the stored ones of that type.
                void Store<T>(IEnumerable<T> rows) where T : RealmObject
                {
                    // A null array leaves the stored rows of that type untouched, even for a
                    // keyless type. An empty but non-null array on a keyless type still empties
                    // that table, because RemoveAll runs before the loop.
                    if (rows == null)
                        return;
                    // Any property that carries PrimaryKeyAttribute makes the type keyed. The
                    // reflection runs again on every call, once per array.
                    bool keyed = typeof(T).GetProperties().Any(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
                    if (!keyed)
                        db.RemoveAll<T>();
                    // With update true, a row whose key already exists overwrites the stored
                    // object. With update false each row is inserted as new, which is why the
                    // keyless table was emptied first. For example, a keyless array of 3 rows over
                    // 5 stored rows leaves exactly those 3.
                    foreach (var row in rows)
                        db.Add(row, update: keyed);
                }

                // T is inferred from each array's element type, so each call touches only the
                // table of that one type.
                Store(data.EventeArray);
                Store(data.CustomerTerritoryArray);
                Store(data.AddressArray);
                Store(data.EmployeeArray);
                Store(data.CustomerArray);
                Store(data.DoctorArray);
                Store(data.EventPlanArray);
                Store(data.EventProductArray);
                Store(data.EventMaterialArray);
                Store(data.EventSampleArray);
                Store(data.EventNoteArray);
                Store(data.CustomerCallPlanArray);
                Store(data.CustomerScheduleArray);
                Store(data.CustomerRelationArray);
                Store(data.CustomerPoliticalMapArray);
                Store(data.PhoneArray);
                Store(data.CustomerParameterValueArray);
                Store(data.PharmacyArray);
                Store(data.InstitutionArray);
                Store(data.NoPrescriberArray);
                Store(data.DistributorArray);
                Store(data.ValidationEventArray);
                Store(data.ExtraActivityArray);
                Store(data.ShipmentsArray);
                Store(data.ShipmentDetailsArray);
                Store(data.ShipmentsMaterialArray);
                Store(data.ShipmentMaterialDetailsArray);
                Store(data.MessageArray);
                Store(data.EventImagesArray);
                Store(data.PromoHelperLogArray);
                Store(data.EventLogArray);
                Store(data.EventInventoryArray);
                Store(data.EventNoteClarificationArray);
                Store(data.CustomerNoteArray);
                Store(data.CustomerContactLogArray);
                Store(data.CustomerInOutArray);
                Store(data.EventMultipleArray);
                Store(data.EventAccompaniedByArray);
                Store(data.SurveyResultsArray);
                Store(data.ToDoModuleArray);

                // These arrays go through the same helper and follow the same keyed-or-replace
                // rule; the blank line above only groups the calls.
                Store(data.SystemUsersArray);
                Store(data.TerritoryArray);
                Store(data.SalesForceArray);
                Store(data.CycleArray);
                Store(data.CycleWeekArray);
                Store(data.CycleDayPlanningArray);
                Store(data.SystemRulesArray);
                Store(data.RuleConfigArray);
                Store(data.ExceptionRulesArray);
                Store(data.ModuleRulesArray);
                Store(data.CrmConfigArray);
                Store(data.SystemMessageDescriptionArray);
                Store(data.SystemMessageArray);
                Store(data.UserCatalogArray);
                Store(data.UserCatalogDescriptionArray);
                Store(data.SystemCatalogArray);
                Store(data.SystemCatalogDescriptionArray);
                Store(data.GeographyAreaArray);
                Store(data.ProductArray);
                Store(data.ProductAlignmentArray);
                Store(data.PromotionalPlanDefinitionArray);
                Store(data.InventoryRulesArray);
                Store(data.EventInventoryCfgArray);
                Store(data.ValidationEventCfgArray);
                Store(data.ParameterArray);
                Store(data.ParameterValueArray);
                Store(data.ParameterValueSettingsArray);
                Store(data.ParameterAlignmentArray);
                Store(data.LinksAppsArray);
                Store(data.SurveyArray);
                Store(data.SurveyQuestionArray);
                Store(data.SurveyAnswerArray);
                Store(data.PromotionalVirtualCallPlanArray);
                Store(data.SurveyVirtualCallArray);
                Store(data.PromotionalCensusArray);
                Store(data.PromotionalCensusDetailArray);
                Store(data.CustomerPromotionalCensusArray);
                Store(data.CensusEntryArray);
                Store(data.DailyCallObjectiveArray);
                Store(data.DailyCallObjectiveByTerritoryArray);
                Store(data.CycleCallObjectiveArray);
                Store(data.CustomerObjectiveArray);
                Store(data.PrescriptionDataArray);
                Store(data.PrescriptionMarketsArray);
                Store(data.PrescriptionProductsArray);

                // Nothing from this pull becomes visible in the database before this call.
                transaction.Commit();
            }
        }
    }
}
