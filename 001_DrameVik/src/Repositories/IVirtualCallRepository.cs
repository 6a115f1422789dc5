using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Repository for virtual calls: promotional list, surveys, the event log, saving and finishing
    /// the event, and reading the stored response back.
    /// </summary>
    public interface IVirtualCallRepository
    {
        /// <summary>
        /// Metodo que obtiene listado de FOCUS de estilo de promoción basado en el customertype,
        /// en el promo speciality + el tipo de visita ("VP" ó "VR")
        /// </summary>
        /// <param name="customerType"></param>
        /// <param name="promoSpecialty"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        List<VirtualCallPromotionalModel> GetPromotionalList(string customerType, string promoSpecialty, string type);

        /// <summary>
        /// typeVis is optional and defaults to 1.
        /// </summary>
        bool ConvertVP(string ID, int typeVis = 1);
        /// <summary>
        /// Keyed by promo specialty alone, unlike GetPromotionalList, which also takes customer
        /// type and visit type.
        /// </summary>
        List<VirtualCallSurveyModel> GetSurveyList(string promoSpecialty);
        bool SaveLog(VirtualEventHeader log);

        /// <summary>
        /// Reads back by EventId the VirtualEventHeader that SaveLog stores.
        /// </summary>
        VirtualEventHeader GetLog(string EventId);
        /// <summary>
        /// Guarda la informacion de la Visita Virtual en la tabla (Que se miro, Muestra, Recursos, Acciones de mercadeo y encuesta, ademas de los respuestas)
        /// </summary>
        /// <param name="EventId"></param>
        /// <param name="LogId"></param>
        /// <param name="PromoSp"></param>
        /// <param name="EventEntity"></param>
        /// <param name="EventProductCollection"></param>
        /// <param name="EventNoteCollection"></param>
        /// <param name="EventInventoryCollection"></param>
        /// <param name="ResourceArray"></param>
        /// <param name="MediaEventArray"></param>
        /// <param name="PollAnswerArray"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        bool SaveEvent(string EventId
                      , string LogId
                      , string PromoSp
                      , EventModel EventEntity
                      , List<EventProductModel> EventProductCollection
                      , List<EventNoteModel> EventNoteCollection
                      , List<EventInventoryModel> EventInventoryCollection
                      , ResourceUse[] ResourceArray
                      , MediaEvent[] MediaEventArray
                      , PollAnswer[] PollAnswerArray
                      , EventLogModel log = null);

        /// <summary>
        /// Marca el evento de webinar como finalizado y ejecuta el evento en CONCATENATED_JSON
        /// </summary>
        /// <param name="EventId"></param>
        /// <param name="external"></param>
        /// <returns></returns>
        bool SaveVirtualEventFinished(string EventId, VirtualCallResponse external = null);

        /// <summary>
        /// Obtiene la información almacenada del registro virtual para enviarla a sales archivement
        /// </summary>
        /// <param name="EventId"></param>
        /// <returns></returns>
        VirtualCallResponse GetResponseFromLocal(string EventId);
    }
}
