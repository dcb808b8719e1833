/*
 * Active data channel selection with SCPI names: Auto is 0 and Predefined is 1.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum ActiveDataChanEnum
    {
        [ScpiName("AUTO")]
        Auto = 0,
        [ScpiName("PREDefined")]
        Predefined = 1
    }
}
