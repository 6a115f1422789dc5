/*
 * Holds one dated note; both the date and the description are plain strings.
 */
namespace DrameVik.Models
{
    public class HistoricoNotas
    {
        public string Fch_nota { get; set; }
        public string Descripcion { get; set; }
    }
}
