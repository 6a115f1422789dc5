/*
 * Holds one history row of visit date, key and status, all kept as strings.
 */
namespace DrameVik.Models
{
    public class HistoricoEnviosModel
    {
        public string Fch_visita { get; set; }
        public string Clave { get; set; }
        public string Estatus { get; set; }
    }
}
