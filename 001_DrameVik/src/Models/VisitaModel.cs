/*
 * Holds a visit's display fields as strings, with the same fields as ClienteModel except
 * Estrellas; Tipo always adds the comma, giving "A," when Tipo1 is "A" and Tipo2 is null.
 */
using Newtonsoft.Json;

namespace DrameVik.Models
{
    public class VisitaModel
    {
        public string Nombre { get; set; }

        public string Direccion1 { get; set; }

        public string Direccion2 { get; set; }

        public string Comentarios { get; set; }

        public string FechaHora { get; set; }

        public string Tipo1 { get; set; }

        public string Tipo2 { get; set; }

        public string Tipo { get { return Tipo1 + "," + Tipo2; } }

        public string Categoria { get; set; }

        public string Estatus { get; set; }
    }
}
