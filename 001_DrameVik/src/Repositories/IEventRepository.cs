/*
 * Declares the data-access contract for events: queries for event lists, single events, each
 * event's product, sample, material, note, image and inventory lines, lookup catalogs keyed mostly
 * by customer type, and several save operations that take an event together with its child
 * collections. Only signatures are fixed here, so callers depend on the interface and the storage
 * details belong to the implementing class. Several members are overloaded or differ by one letter
 * (SaveEvent, GetEventPlanMaterial, GetEventPlanProduct versus GetEventPlanProducts), so changing
 * a parameter list can change which overload an existing call binds to.
 */
using System;
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IEventRepository
    {
        /// <summary>
        /// Both bounds are nullable, so a caller can leave either end of the date range open by
        /// passing null.
        /// </summary>
        List<HomeEventModel> GetHomeEvents(DateTime? startDate, DateTime? endDate);
        /// <summary>
        /// If the argument is omitted, implementations receive an empty string rather than null.
        /// </summary>
        List<UserCatalogInfo> GetCustomersOfCurrentCycle(string CustomerType = "");
        /// <summary>
        /// Only the filter is required. A call with just a filter gets sort
        /// EventSearchSortEnum.None, advanced criteria null and threading false.
        /// </summary>
        List<EventModel> GetEventList(EventModel filter, EventSearchSortEnum sort = EventSearchSortEnum.None, EventSearchAdvancedModel advanced = null, bool threading = false);
        EventEntryModel GetEventEntry(string EventId);
        EventModel GetLastEvent(string CustomerId, int TerritoryId);
        EventEntryModel GetEventById(string ID);
        List<UserCatalogInfo> GetEventObjectivesCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventCommentsCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventAccompaniedByCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventDurationCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventRegisterTypeCatalog(string CustomerType, bool All = false);
        List<UserCatalogInfo> GetContactInCatalog(string extra, string CustomerType);
        List<EventProductModel> GetEventPlanProducts(string EventId);
        List<EventSampleModel> GetEventPlanSamples(string EventId);
        /// <summary>
        /// Overloaded by the five-parameter GetEventPlanMaterial further down: a call with one
        /// string argument binds here, and one with customer type, specialty and cycle binds there.
        /// </summary>
        List<EventMaterialModel> GetEventPlanMaterial(string EventId);
        List<EventProductModel> GetProductsList(string ProductType, int SalesForceId, string CustomerType);
        List<UserCatalogInfo> GetEventNoteTypeCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventNoteSubType(string NoteType, string CustomerType);
        List<EventSampleModel> GetSamplesList(int SalesForceId, string CustomerType);
        List<EventMaterialModel> GetMaterialList(int SalesForceId, string CustomerType);
        List<EventInventoryModel> GetEventInventoryConfiguration(int TerritoryId, int SalesForceId, string CustomerId, string EventId);
        EventModel GetEventInfoForVap(string CustomerId, int TerritoryId);
        /// <summary>
        /// Takes the event plus six required child collections. The promo log collection, the log
        /// and NewGuid are optional and default to null, null and an empty string. A call whose
        /// second argument is a string binds to the three-parameter SaveEvent overload instead.
        /// </summary>
        bool SaveEvent(EventModel EventEntity
                      , List<EventProductModel> EventProductCollection
                      , List<EventSampleModel> EventSampleCollection
                      , List<EventMaterialModel> EventMaterialCollection
                      , List<EventNoteModel> EventNoteCollection
                      , List<EventImage> EventImageCollection
                      , List<EventInventoryModel> EventInventoryCollection
                      , List<EventPromoHelperLog> EventPromoLogCollection = null
                      , EventLogModel log = null
                      , string NewGuid = ""
        );


        EventModel GetEventModelById(string EventId);
        List<EventProductModel> GetEventProducts(string EventId);
        List<EventSampleModel> GetEventSamples(string EventId);
        List<EventMaterialModel> GetEventMaterials(string EventId);
        List<EventNoteModel> GetEventNotes(string EventId, string CustomerType);
        List<EventImage> GetEventImages(string EventId, string CustomerType);
        List<EventInventoryModel> GetEventInventory(string EventId, string CustomerId);
        /// <summary>
        /// This one moves a single event by id, while the next two take only a pair of dates and no
        /// event id.
        /// </summary>
        bool SaveNewPlanDate(string EventId, DateTime newDate);
        bool SaveNewPlanDateReagendar(DateTime inicio, DateTime Destino);
        bool SaveNewPlanInvertir(DateTime inicio, DateTime FechaDestino);
        List<UserCatalogInfo> GetContactEventCatalog();
        List<UserCatalogInfo> GetCategoryCatalog(string CustomerType);
        List<UserCatalogInfo> GetRxCatalog();
        List<UserCatalogInfo> GetAddressTypeCatalog();
        List<UserCatalogInfo> GetAllSpecialtiesCatalog();
        List<UserCatalogInfo> GetAllMarketingCatalog();
        
        EventModel GetEventModelById2(string EventId);
        EventModel GetEventModelByModel(EventModelSession eventInfo);
        List<EventNoteModel> GetEventNotesByCustomer(string CustomerId, int TerritoryId);
        List<EventCensoModel> GetEventCensoByCustomer(string CustomerId);
        List<EventCensoModel> CensoList(string CustomerId);
        List<EventCensoModelRegistro> Registro_Censo(string CustomerType, string CustomerId, List<EventCensoModel> Registro);
        List<EventModel> GetEventsByCustomer(string CustomerId);

        bool SaveEventLog(EventLogModel log);

        /// <summary>
        /// The product, sample and material plan queries share one shape and differ only in the
        /// ProductType default ("PROM", "SAMP", "MATE"). NumEvent is nullable and is null when
        /// omitted.
        /// </summary>
        List<EventProductModel> GetEventPlanProduct(string CustomerType, string PromotionalSpecialty, int CycleId, string ProductType = "PROM", int? NumEvent = null);
        List<EventSampleModel> GetEventPlanSample(string CustomerType, string PromotionalSpecialty, int CycleId, string ProductType = "SAMP", int? NumEvent = null);
        List<EventMaterialModel> GetEventPlanMaterial(string CustomerType, string PromotionalSpecialty, int CycleId, string ProductType = "MATE", int? NumEvent = null);

        List<UserCatalogInfo> GetAllEventReasonCatalog(string CustomerType);

        /// <summary>
        /// A shorter SaveEvent overload that takes the event, a log id and an optional log, with no
        /// child collections.
        /// </summary>
        bool SaveEvent(EventModel EventEntity, string LogId, EventLogModel log = null);
        BRuleModel GetRuleById(string Id, string customerType = "");
        bool SaveEventStatus(string Id);

        /// <summary>
        /// Takes the search status, new guid, log id and promo specialty, then the event and its
        /// six required child collections. The last five arguments (promo log, log, check-in/out,
        /// multiple relationships, accompanied collection) default to null, so callers can pass
        /// just the ones they need by name.
        /// </summary>
        bool SaveOrUpdateEvent(EventSearchStatus status
                      , string NewGuid
                      , string LogId
                      , string PromoSp
                      , EventModel EventEntity
                      , List<EventProductModel> EventProductCollection
                      , List<EventSampleModel> EventSampleCollection
                      , List<EventMaterialModel> EventMaterialCollection
                      , List<EventNoteModel> EventNoteCollection
                      , List<EventImage> EventImageCollection
                      , List<EventInventoryModel> EventInventoryCollection
                      , List<EventPromoHelperLog> EventPromoLogCollection = null
                      , EventLogModel log = null
                      , EventCheckInOutModel checkinout = null
                      , List<CustomerRelationshipMultiple> EventMultiple = null
                      , List<EventAccompaniedMultipleModel> EventAccompaniedCollection = null);

        List<UserCatalogInfo> GetEventImageTypeCatalog(string CustomerType);
        List<UserCatalogInfo> GetNoteAclTypeColletion(string CustomerType);
        List<UserCatalogInfo> GetNoteAclSubTypeColletion(string type, string CustomerType);
        List<EventNoteClarificationModel> GetAclarationNotes(string EventId, string CustomerType);
        EventNoteClarificationEntry SaveNoteClarification(string EventId, List<EventNoteClarificationModel> EventNoteCollection);

        /// <summary>
        /// Accion para guardar sólo los checkin/checkout (para los eventos pendientes).
        /// </summary>
        /// <param name="EventId"></param>
        /// <param name="checkinout"></param>
        /// <returns></returns>
        bool SaveCheckInOut(string EventId, EventCheckInOutModel checkinout);

        /// <summary>
        /// Accion que obtiene la informacion del checkin del evento pendiente
        /// </summary>
        /// <param name="EventId"></param>
        /// <returns></returns>
        DateTime? GetStarRegisterDate(string EventId);

        List<CustomerRelationshipMultiple> GetEventMultiple(string EventId);
        List<EventAccompaniedMultipleModel> GetEventAccompaniedMultiples(string EventId, string CustEvent);
        /// <summary>
        /// Returns a nullable int, so callers must handle a null visit number rather than assume
        /// zero.
        /// </summary>
        int? GetEventNumVisit(string EventId);

        // Virtual Call
        List<UserCatalogInfo> GetEventVirtualObjectivesCatalog(string CustomerType);
        List<UserCatalogInfo> GetEventVirtualCommentsCatalog(string CustomerType);
        /// <summary>
        /// Both parameters are optional: a bare call passes an empty EventId and Reset false.
        /// </summary>
        void RefreshEventDates(string EventId = "", bool Reset = false);
    }
}
