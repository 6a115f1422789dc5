/*
 * The single shape used in both directions of synchronisation. It starts with header fields for
 * the territory, the starting point and the batch, followed by one array per stored entity type.
 * The arrays are grouped into rows the device edits and sends back, and reference data it only
 * receives. No serialization attributes appear here, so a serializer that matches by name uses
 * these property names as they are, and renaming one changes the payload.
 */
using System;

namespace DrameVik.Models
{
    /// <summary>
    /// The sync payload. A push (Sync/PushSync) carries the local changes or the sync history; a
    /// pull (Sync/PullSync) sends Territory and Since and gets back every entity of the territory
    /// changed since then, which DBService.SaveSyncObject stores. A null array means no rows of
    /// that kind.
    /// </summary>
    public class SyncArray
    {
        /// <summary>
        /// This is the territory id a pull asks for.
        /// </summary>
        public int Territory { get; set; }
        /// <summary>
        /// Since (a string) and SinceDateTime (a typed offset) are independent properties; this
        /// class neither converts between them nor keeps them in step.
        /// </summary>
        public string Since { get; set; }
        public DateTimeOffset? SinceDateTime { get; set; }
        /// <summary>
        /// IsComplete and Length are plain values; nothing here checks Length against the size of
        /// any array.
        /// </summary>
        public bool IsComplete { get; set; }
        public int Length { get; set; }
        /// <summary>
        /// Sync-history rows travel in the same payload type as entity rows, so one push call
        /// serves both.
        /// </summary>
        public KSynchronizationHistory[] SynchDataInfo { get; set; }

        // Entities the device changes and pushes; the pull returns them too.
        public KEvent[] EventeArray { get; set; }
        /// <summary>
        /// A null array means no rows of that kind, so code reading the payload has to check each
        /// array for null before using it.
        /// </summary>
        public KCustomerTerritory[] CustomerTerritoryArray { get; set; }
        public KAddress[] AddressArray { get; set; }
        public KEmployee[] EmployeeArray { get; set; }
        public KCustomer[] CustomerArray { get; set; }
        public KDoctor[] DoctorArray { get; set; }
        public KEventPlan[] EventPlanArray { get; set; }
        public KEventProduct[] EventProductArray { get; set; }
        public KEventMaterial[] EventMaterialArray { get; set; }
        public KEventSample[] EventSampleArray { get; set; }
        public KEventNote[] EventNoteArray { get; set; }
        public KCustomerCallPlan[] CustomerCallPlanArray { get; set; }
        public KCustomerSchedule[] CustomerScheduleArray { get; set; }
        public KCustomerRelation[] CustomerRelationArray { get; set; }
        public KCustomerPoliticalMap[] CustomerPoliticalMapArray { get; set; }
        public KPhone[] PhoneArray { get; set; }
        public KCustomerParameterValue[] CustomerParameterValueArray { get; set; }
        public KPharmacy[] PharmacyArray { get; set; }
        public KInstitution[] InstitutionArray { get; set; }
        public KNoPrescriber[] NoPrescriberArray { get; set; }
        public KDistributor[] DistributorArray { get; set; }
        /// <summary>
        /// Validation events travel in both directions; RealmValidationRespository lists them with
        /// their customer, address and status.
        /// </summary>
        public KValidationEvent[] ValidationEventArray { get; set; }
        public KExtraActivity[] ExtraActivityArray { get; set; }
        /// <summary>
        /// Sample shipments and material shipments each have a header array and a detail array,
        /// four arrays in all.
        /// </summary>
        public KShipments[] ShipmentsArray { get; set; }
        public KShipmentDetails[] ShipmentDetailsArray { get; set; }
        public KShipmentsMaterial[] ShipmentsMaterialArray { get; set; }
        public KShipmentMaterialDetails[] ShipmentMaterialDetailsArray { get; set; }
        public KMessage[] MessageArray { get; set; }
        public KEventImages[] EventImagesArray { get; set; }
        public KPromoHelperLog[] PromoHelperLogArray { get; set; }
        public KEventLog[] EventLogArray { get; set; }
        public KEventInventory[] EventInventoryArray { get; set; }
        public KEventNoteClarification[] EventNoteClarificationArray { get; set; }
        public KCustomerNote[] CustomerNoteArray { get; set; }
        public KCustomerContactLog[] CustomerContactLogArray { get; set; }
        public KCustomerInOut[] CustomerInOutArray { get; set; }
        public KEventMultiple[] EventMultipleArray { get; set; }
        public KEventAccompaniedBy[] EventAccompaniedByArray { get; set; }
        /// <summary>
        /// Filled survey results go up in this array, while the survey definitions arrive in the
        /// survey arrays further down.
        /// </summary>
        public KSurveyResults[] SurveyResultsArray { get; set; }
        public KToDoModule[] ToDoModuleArray { get; set; }

        // Data the device only receives: user, organisation, rules, configuration and catalogues.
        public KSystemUsers[] SystemUsersArray { get; set; }
        public KTerritory[] TerritoryArray { get; set; }
        public KSalesForce[] SalesForceArray { get; set; }
        public KCycle[] CycleArray { get; set; }
        public KCycleWeek[] CycleWeekArray { get; set; }
        public KCycleDayPlanning[] CycleDayPlanningArray { get; set; }
        /// <summary>
        /// Rules arrive in four separate arrays: system rules, rule configuration, exceptions and
        /// module rules.
        /// </summary>
        public KSystemRules[] SystemRulesArray { get; set; }
        public KRuleConfig[] RuleConfigArray { get; set; }
        public KExceptionRules[] ExceptionRulesArray { get; set; }
        public KModuleRules[] ModuleRulesArray { get; set; }
        public KCrmConfig[] CrmConfigArray { get; set; }
        public KSystemMessageDescription[] SystemMessageDescriptionArray { get; set; }
        public KSystemMessage[] SystemMessageArray { get; set; }
        /// <summary>
        /// Catalogue rows and their descriptions arrive in separate arrays, for both user
        /// catalogues and system catalogues.
        /// </summary>
        public KUserCatalog[] UserCatalogArray { get; set; }
        public KUserCatalogDescription[] UserCatalogDescriptionArray { get; set; }
        public KSystemCatalog[] SystemCatalogArray { get; set; }
        public KSystemCatalogDescription[] SystemCatalogDescriptionArray { get; set; }
        public KGeographyArea[] GeographyAreaArray { get; set; }
        public KProduct[] ProductArray { get; set; }
        public KProductAlignment[] ProductAlignmentArray { get; set; }
        public KPromotionalPlanDefinition[] PromotionalPlanDefinitionArray { get; set; }
        public KInventoryRules[] InventoryRulesArray { get; set; }
        public KEventInventoryCfg[] EventInventoryCfgArray { get; set; }
        /// <summary>
        /// These configuration rows are matched by RealmValidationRespository.ToModels against each
        /// event's FieldTable to set the title and detail text.
        /// </summary>
        public KValidationEventCfg[] ValidationEventCfgArray { get; set; }
        public KParameter[] ParameterArray { get; set; }
        public KParameterValue[] ParameterValueArray { get; set; }
        public KParameterValueSettings[] ParameterValueSettingsArray { get; set; }
        public KParameterAlignment[] ParameterAlignmentArray { get; set; }
        public KLinksApps[] LinksAppsArray { get; set; }
        /// <summary>
        /// Surveys, their questions and their answers arrive as three separate arrays.
        /// </summary>
        public KSurvey[] SurveyArray { get; set; }
        public KSurveyQuestion[] SurveyQuestionArray { get; set; }
        public KSurveyAnswer[] SurveyAnswerArray { get; set; }
        public KPromotionalVirtualCallPlan[] PromotionalVirtualCallPlanArray { get; set; }
        public KSurveyVirtualCall[] SurveyVirtualCallArray { get; set; }
        public KPromotionalCensus[] PromotionalCensusArray { get; set; }
        public KPromotionalCensusDetail[] PromotionalCensusDetailArray { get; set; }
        public KCustomerPromotionalCensus[] CustomerPromotionalCensusArray { get; set; }
        public KCensusEntry[] CensusEntryArray { get; set; }
        /// <summary>
        /// Objectives arrive in four arrays: daily, daily per territory, per cycle and per
        /// customer.
        /// </summary>
        public KDailyCallObjective[] DailyCallObjectiveArray { get; set; }
        public KDailyCallObjectiveByTerritory[] DailyCallObjectiveByTerritoryArray { get; set; }
        public KCycleCallObjective[] CycleCallObjectiveArray { get; set; }
        public KCustomerObjective[] CustomerObjectiveArray { get; set; }
        /// <summary>
        /// Prescription data, markets and products arrive as three separate arrays.
        /// </summary>
        public KPrescriptionData[] PrescriptionDataArray { get; set; }
        public KPrescriptionMarkets[] PrescriptionMarketsArray { get; set; }
        public KPrescriptionProducts[] PrescriptionProductsArray { get; set; }
    }
}
