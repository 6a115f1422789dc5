/*
 * Holds a visit menu item: customer type, name, two type strings and an image name.
 */
namespace DrameVik.Models
{
    public class MenuVisitasModel
    {
        public string CustomerType { get; set; }
        public string Nombre { get; set; }
        public string Tipo1 { get; set; }
        public string Tipo2 { get; set; }
        public string Imagen { get; set; }
    }
}
