#pragma warning disable RLM010 // "Public type and members and module are required by Realm for object instantiation and property setters. This can take place through built in features like 'AddRange' or custom serialization logic."
#pragma warning disable RLM011 // Public type is required by Realm for object instantiation. Ensure you have a parameterless constructor and getters/setters for all properties you wish to persist.
using System;
using Realms;
using Realms.Schema;
using Realms.Weaving;

// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantUsingDirective
[global::System.CodeDom.Compiler.GeneratedCode("Realm.Fody", "3.4.0.0")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:Element should begin with upper-case letter")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1633:File should have header")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1649:File name should match first type name")]
#pragma warning disable 0169, 0282
internal class RealmModuleInitializer
{
    /// <summary>
    /// The method is public, but it sits in an internal class, so only code inside this assembly
    /// can call it. Each entry is a typeof expression that the compiler resolves. Renaming or
    /// deleting a model class without updating its entry therefore stops the build instead of
    /// failing at run time. The reverse does not hold: adding a new persisted class compiles
    /// whether or not it is listed, so an entry that was never added goes unnoticed until run time.
    /// The array is created anew on every call, and no entry is checked for duplicates before it is
    /// handed to Realm.
    /// </summary>
    public static void Initialize()
    {
        // Each entry is a fully qualified type. A model class left out of this list is not part of
        // the default schema, so a Realm opened with the default configuration will not accept
        // objects of that class. When adding a persisted class, add its type here as well. Adding
        // or removing an entry changes the schema, and Realm checks that schema against the one
        // already stored in each existing database file. DailyCallObjectiveByTerritory and
        // KDailyCallObjectiveByTerritory are two distinct types, each listed in its own right, as
        // is Company without the K prefix. All entries live in DrameVik.Models, so a model
        // moved to another namespace needs its entry updated.
        Realms.Schema.RealmSchema.AddDefaultTypes(new Type[]
        {
            typeof(DrameVik.Models.KCustomerTerritory),
            typeof(DrameVik.Models.KEmployee),
            typeof(DrameVik.Models.KSystemUsers),
            typeof(DrameVik.Models.KTerritory),
            typeof(DrameVik.Models.KCustomer),
            typeof(DrameVik.Models.KDoctor),
            typeof(DrameVik.Models.KEventPlan),
            typeof(DrameVik.Models.KEvent),
            typeof(DrameVik.Models.KCycle),
            typeof(DrameVik.Models.KSalesForce),
            typeof(DrameVik.Models.KAddress),
            typeof(DrameVik.Models.KUserCatalog),
            typeof(DrameVik.Models.KUserCatalogDescription),
            typeof(DrameVik.Models.KProduct),
            typeof(DrameVik.Models.KEventProduct),
            typeof(DrameVik.Models.KEventSample),
            typeof(DrameVik.Models.KEventMaterial),
            typeof(DrameVik.Models.KEventNote),
            typeof(DrameVik.Models.KGeographyArea),
            typeof(DrameVik.Models.KCycleCallObjective),
            typeof(DrameVik.Models.KSystemRules),
            typeof(DrameVik.Models.KCustomerCallPlan),
            typeof(DrameVik.Models.KCustomerRelation),
            typeof(DrameVik.Models.KCustomerPoliticalMap),
            typeof(DrameVik.Models.KPhone),
            typeof(DrameVik.Models.KCustomerParameterValue),
            typeof(DrameVik.Models.KParameter),
            typeof(DrameVik.Models.KParameterValue),
            typeof(DrameVik.Models.KParameterValueSettings),
            typeof(DrameVik.Models.KParameterAlignment),
            typeof(DrameVik.Models.KSystemCatalog),
            typeof(DrameVik.Models.KSystemCatalogDescription),
            typeof(DrameVik.Models.KEventInventory),
            typeof(DrameVik.Models.KEventInventoryCfg),
            typeof(DrameVik.Models.KCycleDayPlanning),
            typeof(DrameVik.Models.Company),
            typeof(DrameVik.Models.KPrescriptionProducts),
            typeof(DrameVik.Models.KPrescriptionMarkets),
            typeof(DrameVik.Models.KPrescriptionData),
            typeof(DrameVik.Models.KPharmacy),
            typeof(DrameVik.Models.KInstitution),
            typeof(DrameVik.Models.KNoPrescriber),
            typeof(DrameVik.Models.KCycleWeek),
            typeof(DrameVik.Models.KValidationEvent),
            typeof(DrameVik.Models.KExtraActivity),
            typeof(DrameVik.Models.KShipments),
            typeof(DrameVik.Models.KShipmentDetails),
            typeof(DrameVik.Models.KDailyCallObjective),
            typeof(DrameVik.Models.KMessage),
            typeof(DrameVik.Models.KCustomerObjective),
            typeof(DrameVik.Models.KEventImages),
            typeof(DrameVik.Models.KDistributor),
            typeof(DrameVik.Models.KInventoryRules),
            typeof(DrameVik.Models.KProductAlignment),
            typeof(DrameVik.Models.KModuleRules),
            typeof(DrameVik.Models.DailyCallObjectiveByTerritory),
            typeof(DrameVik.Models.KDailyCallObjectiveByTerritory),
            typeof(DrameVik.Models.SectionRules),
            typeof(DrameVik.Models.KLoginInfo),
            typeof(DrameVik.Models.KSampleInfo),
            typeof(DrameVik.Models.KPromoHelper),
            typeof(DrameVik.Models.KPromoHelperDetails),
            typeof(DrameVik.Models.KPromoHelperLog),
            typeof(DrameVik.Models.KMaterialInfo),
            typeof(DrameVik.Models.KShipmentsMaterial),
            typeof(DrameVik.Models.KShipmentMaterialDetails),
            typeof(DrameVik.Models.KCustomerSchedule),
            typeof(DrameVik.Models.KEventLog),
            typeof(DrameVik.Models.KValidationEventCfg),
            typeof(DrameVik.Models.KPromotionalPlanDefinition),
            typeof(DrameVik.Models.KCrmConfig),
            typeof(DrameVik.Models.KStatiscticEventInfo),
            typeof(DrameVik.Models.KLinksApps),
            typeof(DrameVik.Models.KEntitySyncLog),
            typeof(DrameVik.Models.KExceptionRules),
            typeof(DrameVik.Models.KRuleConfig),
            typeof(DrameVik.Models.KGpsInfo),
            typeof(DrameVik.Models.KEventNoteClarification),
            typeof(DrameVik.Models.KCustomerNote),
            typeof(DrameVik.Models.KCustomerContactLog),
            typeof(DrameVik.Models.KNotification),
            typeof(DrameVik.Models.KEntitySyncLogType),
            typeof(DrameVik.Models.KSessionEntity),
            typeof(DrameVik.Models.KEventMultiple),
            typeof(DrameVik.Models.KEventAccompaniedBy),
            typeof(DrameVik.Models.KCustomerInOut),
            typeof(DrameVik.Models.KSystemMessage),
            typeof(DrameVik.Models.KSurvey),
            typeof(DrameVik.Models.KSurveyAnswer),
            typeof(DrameVik.Models.KSurveyQuestion),
            typeof(DrameVik.Models.KSurveyResults),
            typeof(DrameVik.Models.KToDoModule),
            typeof(DrameVik.Models.KEventVirtualCallDetail),
            typeof(DrameVik.Models.KEventVirtualCallMedia),
            typeof(DrameVik.Models.KEventVirtualSuvey),
            typeof(DrameVik.Models.KPromotionalVirtualCallPlan),
            typeof(DrameVik.Models.KSurveyVirtualCall),
            typeof(DrameVik.Models.KVirtualEventHeader),
            typeof(DrameVik.Models.KVirtualCallResponse),
            typeof(DrameVik.Models.KCustomerRxMarketProduct),
            typeof(DrameVik.Models.KCustomerRxMarketShare),
            typeof(DrameVik.Models.KCustomerRxTotal),
            typeof(DrameVik.Models.KPromotionalCensus),
            typeof(DrameVik.Models.KPromotionalCensusDetail),
            typeof(DrameVik.Models.KCustomerPromotionalCensus),
            typeof(DrameVik.Models.KCensusEntry),
            typeof(DrameVik.Models.KSystemMessageDescription),
            typeof(DrameVik.Models.KCoberturaClientes),
            typeof(DrameVik.Models.KCoberturaByCategoria),
            typeof(DrameVik.Models.KSynchronizationHistory),
            typeof(DrameVik.Models.KSynchronizationHistoryDetail)
        });
    }
}
