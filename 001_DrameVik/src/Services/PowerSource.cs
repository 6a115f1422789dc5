/*
 * Power source kinds, explicitly numbered from Battery = 0 to Other = 4.
 */
namespace DrameVik.Services
{
    public enum PowerSource
    {
        Battery = 0,
        Ac = 1,
        Usb = 2,
        Wireless = 3,
        Other = 4
    }
}
