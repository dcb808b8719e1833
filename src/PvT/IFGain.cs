/*
 * Internal IF gain setting. With no explicit values, LowGain is 0 and HighGain is 1.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    internal enum IFGain
    {
        [ScpiName("LOW")]
        LowGain,
        [ScpiName("HIGH")]
        HighGain
    }
}
