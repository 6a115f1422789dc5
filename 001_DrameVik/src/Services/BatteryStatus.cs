/*
 * Battery charge states, explicitly numbered from Charging = 0 to Unknown = 4.
 */
namespace DrameVik.Services
{
    public enum BatteryStatus
    {
        Charging = 0,
        Discharging = 1,
        Full = 2,
        NotCharging = 3,
        Unknown = 4
    }
}
