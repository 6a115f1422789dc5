using DrameVik.Models;
using System;
using System.Collections.Generic;

namespace DrameVik.Repositories
{
    /// <summary>
    /// The date filter is nullable and defaults to null. SaveEntitySync identifies a log by string
    /// id and records whether it was uploaded.
    /// </summary>
    public interface IEntitySyncLogRepository
    {
        /// <summary>
        /// Metodo para obtener los registros de subida y bajada de informacion del Sincronizador
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        List<EntitySyncLog> GetEntitySyncList(DateTime? dt = null);

        /// <summary>
        /// Metodo para guardar el estatus de un Sync log cuando se suba información al server
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uploaded"></param>
        /// <returns></returns>
        Boolean SaveEntitySync(string id, bool uploaded);

        /// <summary>
        /// Metodo para validar los catalog
        /// </summary>
        void ValidateCatalog();
    }
}
