/*
 * Holds a client's display fields as strings; the constructor sets Estrellas to a default image
 * name, which callers can overwrite.
 */
using Newtonsoft.Json;

namespace DrameVik.Models
{
    public class ClienteModel
    {
        public string Nombre { get; set; }

        public string Direccion1 { get; set; }

        public string Direccion2 { get; set; }

        public string Comentarios { get; set; }

        public string FechaHora { get; set; }

        public string Tipo1 { get; set; }

        public string Tipo2 { get; set; }

        /// <summary>
        /// Always includes the comma, so Tipo1 "A" with a null Tipo2 gives "A,".
        /// </summary>
        public string Tipo { get { return Tipo1 + "," + Tipo2; } }

        public string Categoria { get; set; }

        public string Estatus { get; set; }
        public string Estrellas { get; set; }

        public ClienteModel()
        {
           Estrellas = "img_estrellas3.png";
        }

    }
}
