/*
 * Active code channel selection with SCPI names: Auto is 0, Combination 1 and Predefined 2.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan
    {
        [ScpiName("AUTO")]
        Auto = 0,
        [ScpiName("COMBination")]
        Combination = 1,
        [ScpiName("PREDefined")]
        Predefined = 2
    }
}
