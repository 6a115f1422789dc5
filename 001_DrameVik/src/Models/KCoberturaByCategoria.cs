/*
 * Stores a coverage record for a territory, route, cycle and category as a Realm object, holding
 * client count, clients seen and a coverage value, every field nullable and marked Preserve so the
 * linker keeps it.
 */
using System;
using Realms;
using Newtonsoft.Json;

namespace DrameVik.Models
{
    public class KCoberturaByCategoria : RealmObject
    {

        #region Properties

        [Realms.Preserve]
        public int? TerritoryId { get; set; }

        [Realms.Preserve]
        public String Ruta { get; set; }
        [Realms.Preserve]
        public String Ciclo { get; set; }

        [Realms.Preserve]
        public String Category { get; set; }

        [Realms.Preserve]
        public int? NoClientes { get; set; }

        [Realms.Preserve]
        public int? NoClientesVistos { get; set; }

        [Realms.Preserve]
        public Double? Cobertura { get; set; }

        #endregion
    }
}
