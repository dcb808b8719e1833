// Stand-in for the host platform's data model: FmtTriggerMask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum FmtTriggerMask
    {
        Freq,
        Mask1,
        Power,
        Time,
        TimePower,
        eBoth,
        eLower,
        eUpper,
    }
}
