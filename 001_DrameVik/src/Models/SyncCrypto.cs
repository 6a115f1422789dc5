/*
 * Holds an id, an email and a name, all as strings.
 */
namespace DrameVik.Models
{
    public class SyncCrypto
    {
        public string id { get; set; }
        public string Email { get; set; }
        public string nombre { get; set; }
    }
}
