/*
 * Frequency error tolerance ranges, each with a SCPI mnemonic: Narrow is 0, Normal 1 and Wide 2.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange
    {
        [ScpiName("NARRow")]
        Narrow = 0,
        [ScpiName("NORMal")]
        Normal = 1,
        [ScpiName("WIDE")]
        Wide = 2
    }
}
