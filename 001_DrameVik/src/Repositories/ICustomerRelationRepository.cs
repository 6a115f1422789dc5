using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Relationships are read from both ends: GetCustomerRelationships gives those where the
    /// customer is the parent, and GetCustomerRelationshipsAsAChild gives those where it is the
    /// child. A full view needs both calls. Every catalog lookup returns UserCatalogInfo.
    /// GetMapPositionCatalog and GetMapAreaCatalog default CustomerType to an empty string, while
    /// the decision and style catalogs take no type at all. SaveRelationship and SaveCustomerMap
    /// report success only through their bool result. GetCustomerMap returns the stored
    /// CustomerPoliticalMapModel records for one customer id. GetCrmRules has the same signature as
    /// the one on IDefaultRepository.
    /// </summary>
    public interface ICustomerRelationRepository
    {
        /// <summary>
        /// Metodo para consultar las relaciones de un cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<CustomerRelationshipModel> GetCustomerRelationships(string CustomerId);

        /// <summary>
        /// Metodo para consultar el catalogo de tipo de relaciones
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetRelationTypeCatalog();

        /// <summary>
        /// Metodo que regresa el catalogo de subtipos de relaciones
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetRelationSubTypeCatalog();

        /// <summary>
        /// Metodo para consultar el catalogo de influencia
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetRelationinfluenceCatalog();

        /// <summary>
        /// Método para guardar uan nueva relación de un cliente
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        bool SaveRelationship(CustomerRelationshipModel customer);

        /// <summary>
        /// Metodo para obtener las reglas del CRM
        /// </summary>
        /// <returns></returns>
        List<CrmConfigModel> GetCrmRules();

        /// <summary>
        /// Método para obtener el catalogo de posion en el mapa
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetMapPositionCatalog(string CustomerType = "");

        /// <summary>
        /// Método que regresa el area del mapa del Customer
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetMapAreaCatalog(string CustomerType = "");

        /// <summary>
        /// Método que regresa el catalogo de decision
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetMapDecisionCatalog();

        /// <summary>
        /// Método que regresa el catalogo de estilo de mapa de la relacion
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetMapStyleCatalog();

        /// <summary>
        /// Método que guarda en base de datos el mapa del 
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        bool SaveCustomerMap(CustomerPoliticalMapModel customer);

        /// <summary>
        /// Metodo que regresa el grafo del cliente
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<CustomerPoliticalMapModel> GetCustomerMap(string CustomerId);

        /// <summary>
        /// Metodo que consulta las relaciones en donde el cliente es hijo
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<CustomerRelationshipModel> GetCustomerRelationshipsAsAChild(string CustomerId);
    }
}
