using DrameVik.Models;
using System;
using System.Collections.Generic;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Inventory screen catalogs read from KUserCatalog. Lookups with no argument fill independent
    /// fields. GetCatCatalog, GetDealerCatalog, GetNotesCatalog, GetApproachTrialCatalog and
    /// GetApproachSuccessCatalog each take the value chosen in another field, so their results
    /// depend on that value and must be fetched again whenever it changes. CustomerType is an int
    /// for GetInventoryRulesMandatory but a string for GetInventoryRules and GetLastInventoryRules,
    /// so the same customer type has to be passed in the form each method expects.
    /// GetInventoryRulesMandatory also takes a pspec string and answers with a single Boolean
    /// rather than a rule list.
    /// </summary>
    public interface IEventInventoryRepository
    {
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo DISPLAY SHOWN
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetMatPopCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo PRICE SHOWN
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetPriceShownCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo SUPPOR FOR
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetPromoCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo PROMO SHOWN
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetPromoShownCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo DISCOUNT APPROACHED
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetDisccountCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo CATEGORY ADDITIONAL SUBJECTS, si el DISPLAY SHOWN es DID NOT SHOW no se debe mostrar
        /// </summary>
        /// <param name="MatPop"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetCatCatalog(string MatPop);
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo DEALER SHOWN BRAND
        /// </summary>
        /// <param name="PriceShow"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetDealerCatalog(string PriceShow);
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo PROMO CALL LINE
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetLineCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo PROMO LINE BRAND NAME
        /// </summary>
        /// <returns></returns>
        List<UserCatalogInfo> GetMarkCatalog();
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo APPROACH NOT DISCUSSED, si el PROMO shown es DID NOT SHOW no se debe mostrar
        /// </summary>
        /// <param name="Promo"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetNotesCatalog(string Promo);
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo APPROACH-TRIAL if PROMO SHOWN like "DISCUSSED", si el PROMO shown es DID NOT SHOW no se debe mostrar
        /// </summary>
        /// <param name="PromoShown"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetApproachTrialCatalog(string PromoShown);
        /// <summary>
        /// Metodo para obtener el catalogo de KUserCatalog (tabla heredada de SAP) del campo APPROACH SUCCESSFUL
        /// </summary>
        /// <param name="disccount"></param>
        /// <returns></returns>
        List<UserCatalogInfo> GetApproachSuccessCatalog(string disccount);
        /// <summary>
        /// Metodo para obtener las reglas de negocio si alguna de las columnas del datagrid son obligatorios para guardar el registro  
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        Boolean GetInventoryRulesMandatory(int CustomerType, String pspec);
        /// <summary>
        /// Metodo para obtener la lista de las reglas relacionadas a la pantalla de inventario
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<InventoryRulesModel> GetInventoryRules(string CustomerType);
        /// <summary>
        /// Retrieves the last Rules column values on the data base
        /// </summary>
        /// <param name="CustomerType"></param>
        /// <returns></returns>
        List<InventoryRulesModel> GetLastInventoryRules(string CustomerType);

    }
}
