/*
 * Holds a client menu item's name, two type strings and image name.
 */
namespace DrameVik.Models
{
    public class MenuClientesModel
    {
        public string Nombre { get; set; }
        public string Tipo1 { get; set; }
        public string Tipo2 { get; set; }
        public string Imagen { get; set; }
    }
}
