using System;
using System.Collections.Generic;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public interface IDefaultRepository
    {
        /// <summary>
        /// Metodo para obtener la información del sesion
        /// </summary>
        /// <param name="territoryId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="change"></param>
        /// <param name="otherRealm"></param>
        /// <returns></returns>
        SesionModel GetSesionObject(int territoryId, string username = "", string password = "", bool change = false, bool otherRealm = false);

        /// <summary>
        /// Metodo para obtener la información completa del usuario
        /// </summary>
        /// <param name="EmployeeID"></param>
        /// <returns></returns>
        EmployeeModel GetEmployeeObject(int EmployeeID);

        /// <summary>
        /// Metodo para obtener la información del SalesforceId de KSalesForce
        /// </summary>
        /// <returns></returns>
        int GetSalesForce();

        /// <summary>
        /// Metodo para guardar la información de la foto del empleado
        /// </summary>
        /// <param name="photo"></param>
        void SaveEmployeePhoto(Byte[] photo);
        
        /// <summary>
        /// Metodo para guardar la información del empleado
        /// </summary>
        /// <param name="employee"></param>
        void SaveEmployee(EmployeeModel employee);

        /// <summary>
        /// Metodo para obtener la información de la tabla KLoginInfo para saber si el usuario esta logeado o si es que es la 1ra vez que usa la aplicación
        /// </summary>
        /// <returns></returns>
        LoginInfo GetLoginInfoObject();

        /// <summary>
        /// Metodo para guardar la información del login
        /// </summary>
        /// <param name="loginInfo"></param>
        void SaveLoginInfoObject(LoginInfo loginInfo);

        /// <summary>
        /// Metodo para obtener todos los mensajes
        /// </summary>
        /// <param name="noRead"></param>
        /// <returns></returns>
        List<MessageModel> GetAllMessages(bool? noRead=null);

        /// <summary>
        /// Metodo para obtener todos los mensajes
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        List<MessageModel> GetAllMessages2(MessageModel filter, MessageSortEnum sort = MessageSortEnum.None);

        /// <summary>
        /// Metodo para obtener la información de un mensaje
        /// </summary>
        /// <param name="MessageId"></param>
        /// <returns></returns>
        MessageModel GetMessageById(Int32 MessageId);

        /// <summary>
        /// Metodo para guardar el estatus en el mensaje 
        /// </summary>
        /// <param name="MessageId"></param>
        /// <param name="Read"></param>
        /// <returns></returns>
        bool SaveStatusMessage(Int32 MessageId, Boolean Read);

        /// <summary>
        /// Metodo para obtener todos las reglas del modulo del usuario actual
        /// </summary>
        /// <returns></returns>
        List<ModuleRulesModel> GetModuleRules(bool otherRealm = false);

        /// <summary>
        /// Metodo para obtener la lista de reglas del crm
        /// </summary>
        /// <returns></returns>
        List<CrmConfigModel> GetCrmRules();

        /// <summary>
        /// Metodo para obtener el ciclo inicio y fin mandando una fecha
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        CycleInfoModel GetCycleInfo(DateTime date);

        /// <summary>
        /// Método para obtener todas las apps disponibles
        /// </summary>
        /// <returns></returns>
        List<LinksModel> GetLinksModels();

        /// <summary>
        /// Metodo para hacer la validación del grupo, entidad, e id de KEntitySyncLog
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        SessionEntity GetSessionEntity(string Type = "");

        /// <summary>
        /// Metodo para limpiar la información de KSessionEntity
        /// </summary>
        void CleanSessionEntity();

        /// <summary>
        /// Metodo para guardar, modificar, o borrar un system message
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="delete"></param>
        /// <returns></returns>
        Boolean SaveSystemMessage(MessageModel entity, Boolean delete = false);

        /// <summary>
        /// Metodo para obtener los system messages
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        List<MessageModel> GetSystemMessages(MessageModel filter, MessageSortEnum sort = MessageSortEnum.None);

        /// <summary>
        /// Metodo para guardar el estatus de leido en un System Message
        /// </summary>
        /// <param name="MessageId"></param>
        /// <param name="Read"></param>
        /// <returns></returns>
        Boolean SaveStatusSystemMessage(String MessageId, Boolean Read);

        /// <summary>
        /// Método para borrar un mensaje, sea system o no.
        /// </summary>
        /// <param name="MessageId"></param>
        /// <returns></returns>
        Boolean DeleteMessage(Int32 MessageId);

        /// <summary>
        /// Metodo para resetar el password encriptado con md5 del usuario
        /// </summary>
        /// <returns></returns>
        Boolean ResetMd5Password();

        /// <summary>
        /// Método para obtener las reglas del negocio
        /// </summary>
        /// <param name="SalesForceId"></param>
        /// <param name="realm"></param>
        /// <returns></returns>
        List<BRuleAndConfigModel> GetSystemRules(int SalesForceId, Realm realm, int terrirtoryID);

        /// <summary>
        /// Metodo para actualizar las fechas del KValidationCfg
        /// </summary>
        void RefreshValidationDates(string EventId="", bool Reset=false);

        /// <summary>
        /// Metodo para setear la hora en base a la zona horaria
        /// </summary>
        /// <returns></returns>
        Boolean ResetTimeZone();

        /// <summary>
        /// Metodo para guardar los tipos de entidades por default del sistema
        /// </summary>
        void RefreshEntitiesByDefault(Boolean Reset = false);

        /// <summary>
        /// Metodo para obtener la configuración de mensajes de transacciones
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        List<SystemMessageDescriptionModel> GetSystemMessage(string Code = "", string Type = "", int SalesForceId = 0);
    }
}
