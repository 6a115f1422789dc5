/*
 * Plain data holder pairing an email and a service string with an integer territory.
 */
namespace DrameVik.Models
{
    public class BeginSyncUserEntry
    {
        public string Email { get; set; }
        public string Service { get; set; }
        public int Territory { get; set; }
    }
}
