/*
 * Internal IF gain setting for 1xEV PvT. LowGain is 0 and HighGain is 1.
 */
namespace BriroDor.Measurements.PvT1xev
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
