/*
 * Measurement scaling types, each SCPI-named: RelLog 0, RelLinear 1, AbsLog 2, AbsLinear 3.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum MeasTypeEnum
    {
        [ScpiName("ALINear")]
        AbsLinear = 3,
        [ScpiName("ALOG")]
        AbsLog = 2,
        [ScpiName("RLINear")]
        RelLinear = 1,
        [ScpiName("RLOG")]
        RelLog = 0
    }
}
