/*
 * Snake_case shapes that mirror the coverage classes by category and by customer type. In
 * SFAGetCoberturaClientes the two client counts are plain int, so they read 0 when unset. The
 * category shape keeps them as nullable int.
 */
using DrameVik.Services;
using DrameVik.Services.Enum;
using Ninject;
using Realms;

namespace DrameVik.Models
{
    public class SFAGetCoberturaByCategoria
    {
        public int? territory_id { get; set; }
        public string ruta { get; set; }
        public string ciclo { get; set; }
        public string current_category { get; set; }
        public int? NoClientes { get; set; }
        public int? NoClientesVistos { get; set; }
        public decimal? Cobertura { get; set; }
    }

    public class SFAGetCoberturaClientes
    {
        public int? territory_id { get; set; }
        public string ruta { get; set; }
        public string ciclo { get; set; }
        public string customer_type { get; set; }
        public int NoClientes { get; set; }
        public int NoClientesVistos { get; set; }
        public decimal? Cobertura { get; set; }
    }
}
