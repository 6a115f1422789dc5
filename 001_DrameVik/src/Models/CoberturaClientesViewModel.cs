/*
 * Two data holders for coverage figures per territory, route and cycle: one is broken down by
 * customer type and the other by category. Nothing here computes Cobertura from the two counts, so
 * every value is set by the caller and may be null.
 */
using Ninject;
using Xamarin.Forms;

namespace DrameVik.Models
{
    public class CoberturaClientes
    {
        public int? TerritoryId { get; set; }
        public string Ruta { get; set; }
        public string Ciclo { get; set; }
        public string CustomerType { get; set; }
        public int? NoClientes { get; set; }
        public int? NoClientesVistos { get; set; }
        public decimal? Cobertura { get; set; }
    }

    public class CoberturaByCategoria
    {
        public int? TerritoryId { get; set; }
        public string Ruta { get; set; }
        public string Ciclo { get; set; }
        public string Category { get; set; }
        public int? NoClientes { get; set; }
        public int? NoClientesVistos { get; set; }
        public decimal? Cobertura { get; set; }
    }
}
