/*
 * PvT view choices with SCPI names. Values start at 1, so no member has value 0.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum ViewSelect
    {
        [ScpiName("ALL")]
        Burst = 1,
        [ScpiName("BOTH")]
        RiseAndFall = 2,
        [ScpiName("MSLot")]
        MultiSlot = 3
    }
}
