using System;
using System.Collections.Generic;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public interface ICustomerRepository
    {
        /// <summary>
        /// Metodo para obtener los 3 clientes más visitados
        /// </summary>
        /// <returns></returns>
        List<HomeCustomerModel> GetHomesCustomers();

        /// <summary>
        /// Metodo para obtener todos los Customer con sus descripciones de systemcatalog de un usuario clasificados y paginados
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="sort"></param>
        /// <param name="advanced"></param>
        /// <returns></returns>
        List<CustomerModel> GetCustomerList(CustomerModel filter, CustomerSearchSortEnum sort = CustomerSearchSortEnum.None, CustomerSearchAdvancedModel advanced = null);

        /// <summary>
        /// Metodo para obtener la información de un customer por su id 
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        CustomerModel GetCustomerbyID(string CustomerID);

        /// <summary>
        /// Metodo para obtener el catalogo de tipos de cliente
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetCustTypeCatalog();

        /// <summary>
        /// Metodo para obtener el catalogo de Especialidades
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetSpecialtyCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de subespecialidades
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetSubSpecialtyCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de estilos de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetSocialStyleCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de marketing de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetMarketingCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de Promociones de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetPromotionsCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de frecuencias de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetFrequencyCatalog(string CustomerType);

        /// <summary>
        /// Metodo que obtiene el catalogo de Sexo de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetGenderCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de tipo de dirección de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetAddrTypeCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de los tipos de teléfono del cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetPhoneTypeCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de semanas en el dialogo de call plan
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<SystemCatalogInfo> GetCallWeekCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de llamadas por dia
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<SystemCatalogInfo> GetCallDayCatalog(string CustomerType, int Mode);

        /// <summary>
        /// Metodo para obtener el catalogo de horas de llamadas por semana
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<SystemCatalogInfo> GetCallHourCatalog(string CustomerType = "");

        /// <summary>
        /// Metodo para obtener el catalogo del tipo de cita de contacto
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetCitaContactoTypeCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir del estado seleccionado
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatState(int? parentID);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir de la ciudad seleccionada
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatCity(int? parentID);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir del pais seleccionado
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatMunc(int? parentID);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir de la ciudad seleccionada
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatColony(int? parentID = null);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir de la ciudad seleccionada
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatCP(int? parentID = null);

        /// <summary>
        /// Metodo para obtener un catalogo geografico a partir de la ciudad seleccionada
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<GeoCatalog> GetCatBrick(int? parentID = null);

        /// <summary>
        /// Método para obtener las coordenadas gps de los clientes
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<CustomerGeolocation> GetCustomers(string CustomerType = "", string status = "", bool geo = true);

        /// <summary>
        /// Método para obtener el catalogo de Status en la pantalla de Customer Edit
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetStatusCatalog();
        
        /// <summary>
        /// Metodo para obtener todas las direcciones de un cliente
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="customerType"></param>
        /// <returns></returns>
        List<CustomerAddressModel> GetCustomerAddresses(string customerId, string customerType, string status = "ACTV");

        /// <summary>
        /// Metodo para obtener la información de los clientes del plan de ese día
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="customerType"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        List<CustomerPlanModel> GetCustomerPlan(String customerId, String customerType, String status = "ACTV", Realm otherRealm = null);

        /// <summary>
        /// Metodo para guardar las coordenadas en el 
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="coordinates"></param>
        /// <returns></returns>
        bool SaveCustomerGps(String CustomerId, DrameVik.Services.Coordinates coordinates);

        /// <summary>
        /// Metodo para guardar la inforamción de las coordenadas GPS
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        bool DeleteCustomerGps(String CustomerId);

        /// <summary>
        /// Metodo para obtener la información de los phone de un customer
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="customerType"></param>
        /// <returns></returns>
        List<CustomerPhoneModel> GetCustomerPhones(string customerId, string customerType);

        /// <summary>
        /// Metodo para obtener la lista de informaciónl de los parametros del cliente
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="customerType"></param>
        /// <returns></returns>
        List<CustomerParameterModel> GetCustomerParameters(string customerId, string customerType);

        /// <summary>
        /// Metodo que regresa la lista de los valores de parametros de clientes
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        List<CustomerParameterModel> GetParameterValues(int parameterId);

        /// <summary>
        /// Método para guardar el cliente en base de datos
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        CustomerEntry SaveCustomer(CustomerModel customer,
            List<CustomerAddressModel> AddressCollection, List<CustomerPhoneModel> PhoneCollection,
              List<CustomerPlanModel> PlanCollection, List<CustomerParameterModel> ParameterCollection,
                List<CustomerScheduleModel> ScheduleCollection, List<CustomerNoteModel> NoteCollection,
                  List<CrmConfigModel> CrmConfigModel);

        /// <summary>
        /// Metodpo que obtiene el catalogo de tipo de compañia
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetPharmacyTypeCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de tipo de compañia
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetPharmacySubTypeCatalog(string extra, string CustomerType);

        /// <summary>
        /// Metodpo que obtiene el catalogo de tipo de compañia
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetInstitutionTypeCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de tipo de compañia
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetInstitutionSubTypeCatalog(string extra, string CustomerType);

        /// <summary>
        /// Metodpo que obtiene el catalogo de tipo de compañia
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetDistributorTypeCatalog();

        /// <summary>
        /// Metodo para obtener el catalogo de tipo de compañia
        /// </summary>
        /// <param name="extra"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetDistributorSubTypeCatalog(string extra);

        /// <summary>
        /// Método para obtener el catalogo de compañia del customer
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetCompaniesCatalog(string CustomerType);

        /// <summary>
        /// Metodo que regresa los rules del cliente
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="customerType"></param>
        /// <returns></returns>
        BRuleModel GetBusinessRuleById(string ID, string customerType = "");

        /// <summary>
        /// Metodo para obtener la información del OD6
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        string GetCustomerExternalId2(string custId);

        /// <summary>
        /// Metodo para obtener los marketshares de un cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<CustomerRxModel> GetRxInfo(string CustomerId);

        /// <summary>
        /// Método para obtener los 3 clientes más visitados
        /// </summary>
        /// <param name="Status">STATUS DEL CUSTOMER CAL.-CALIFICADO/PPT.-PROSPECTO/ACTV.-ACTIVO</param>
        /// <param name="customerTypes">TIPO DEL CUSTOMER DOC.-DOCTOR/PHY.-FACILIDAD/PHA.- FARMACIA</param>
        /// <returns></returns>
        List<HomeCustomerModel> GetHomesCustomers2(string Status, string[] customerTypes);

        /// <summary>
        /// Metodo para guardar la inactivación de un cliente
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        bool SaveInactivation(String customerId, String reason, string text);

        /// <summary>
        /// Metodo para obtener el catalogo de inactivación de cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetInactivationCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener las relaciones de un cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<CustomerRelationshipModel> GetCustomerRelationships(string CustomerId, string CustomerType);

        /// <summary>
        /// Metodo para obtener los Schedule de una pharmacy
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<CustomerScheduleModel> GetCustomerSchedule(String CustomerId, String CustomerType);
        
        /// <summary>
        /// Metodo para obtener la geolocalizacion de un cliente por id de cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        CustomerGeolocation GetCustomerGeolocationById(string CustomerId);

        /// <summary>
        /// Metodo para obtener la información de territory de un cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        CustomerModel GetCustomerTerritoryByIdCustomer(String CustomerId);

        /// <summary>
        /// Metodo para guardar la reactivación de un cliente
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        bool SaveReactivation(String customerId, String reason, string text = "");

        /// <summary>
        /// Metodo para obtener el catalogo de activación de cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetActivationCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener las especialidades de un cliente
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetAllSpecialtiesCatalog(string CustomerType);

        /// <summary>
        /// Metodo para obtener el tipo de cliente
        /// </summary>
        /// <returns></returns>
        List<HomeCustomerModel> GetCustomerTypes();

        /// <summary>
        /// Método para obtener todos los Customer con sus descripciones de systemcatalog de un usuario clasificados y paginados
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="advanced"></param>
        /// <param name="threading"></param>
        /// <returns></returns>
        List<CustomerModel> GetCustomerListInPlan(CustomerModel filter, CustomerSearchAdvancedModel advanced = null, Boolean threading = false);

        /// <summary>
        /// Método para obtener todos los Customer con sus descripciones de systemcatalog de un usuario clasificados y paginados
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="advanced"></param>
        /// <param name="threading"></param>
        /// <returns></returns>
        List<CustomerModel> GetCustomerListInPlanByDay(CustomerModel filter, CustomerSearchAdvancedModel advanced = null, Boolean threading = false);

        /// <summary>
        /// Metodo para agregar un customer al plan
        /// </summary>
        /// <param name="info"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        Boolean SaveCustomerPlan(CustomerPlanModel info, DateTime dt);

        /// <summary>
        /// Metodo para agregar un customer al plan
        /// </summary>
        /// <param name="info"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        Boolean SaveCustomerPlanbyDay(CustomerPlanModel info, DateTime dt);

        /// <summary>
        /// Método para obtener el catalogo de nota
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetNoteTypeColletion(string CustomerType);

        /// <summary>
        /// Metodo para obtener el catalogo de subtipos de notas
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetNoteSubTypeColletion(string type, string CustomerType);

        /// <summary>
        /// Metodo para obtener las notas en la pantalla de los DCR
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<CustomerNoteModel> GetCustomerNotes(String CustomerId, String CustomerType);

        /// <summary>
        /// Metodo para guardar el ingreso a/de un cliente
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        CustomerContactLogEntry SaveCustomerContactLog(CustomerContactLogModel info);

        /// <summary>
        /// Metodo para guardar la nueva accion del cliente 'Entry'.
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        Boolean SaveCustomerEntry(CustomerEntry customer);

        /// <summary>
        /// Metodo para saber si un cliente ya fue solicitado en base de datos
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        bool AskForCustomerInDb(string CustomerId);

        /// <summary>
        /// Metodo para obtener el area y lineas de CP, cuando se llenan
        /// </summary>
        /// <returns></returns>
        List<GeoCatalog> GetZonesCp();

        /// <summary>
        /// Metodo para obtener la información del useraddress de un cliente
        /// </summary>
        /// <param name="AreaId"></param>
        /// <param name="geolvl"></param>
        /// <returns></returns>
        CustomerAddressHierarchyModel GetCustomerAddressH(int AreaId, string geolvl);

        /// <summary>
        /// Metodo para obtener todos los estados
        /// </summary>
        /// <returns></returns>
        List<GeoCatalog> GetAllStates();

        /// <summary>
        /// Metodo para obtener todas las ciudades
        /// </summary>
        /// <returns></returns>
        List<GeoCatalog> GetAllCities();

        /// <summary>
        /// Metodo para obtener todos lso municipios
        /// </summary>
        /// <returns></returns>
        List<GeoCatalog> GetAllMuncipalities();
    }
}
