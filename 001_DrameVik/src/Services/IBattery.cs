/*
 * Read-only battery snapshot: charge percent as an int, plus BatteryStatus and PowerSource values.
 */
namespace DrameVik.Services
{
    public interface IBattery
    {
        int RemainingChargePercent { get; }
        BatteryStatus Status { get; }
        PowerSource PowerSource { get; }
    }
}
