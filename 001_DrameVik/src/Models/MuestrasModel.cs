/*
 * Holds an item's description with its Entregado and Disponible values, all kept as strings.
 */
namespace DrameVik.Models
{
    public class MuestrasModel
    {
        public string Descripcion { get; set; }
        public string Entregado { get; set; }
        public string Disponible { get; set; }
    }
}
