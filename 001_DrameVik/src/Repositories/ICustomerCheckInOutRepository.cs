using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    /// <summary>
    /// GetActiveInfo's CustomerId defaults to an empty string rather than null, so callers may omit
    /// it.
    /// </summary>
    public interface ICustomerCheckInOutRepository
    {
        /// <summary>
        /// Metodo para buscar si un cliente tiene un activity EN PROGRESO
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        List<CustomerInOutModel> GetActiveInfo(string CustomerId = "");

        /// <summary>
        /// Metodo para guardar en base de datos el checkin/out de un cliente
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        bool SaveCheckInOut(CustomerInOutModel activity);
    }
}
