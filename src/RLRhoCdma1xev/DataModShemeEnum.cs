/*
 * Data modulation choices with SCPI names. QPSK is 0 and Auto is 4, even though Auto is declared
 * first.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum DataModShemeEnum
    {
        [ScpiName("AUTO")]
        Auto = 4,
        [ScpiName("OPSK")]
        PSK8 = 1,
        [ScpiName("QAM")]
        QAM16 = 2,
        [ScpiName("QAM64")]
        QAM64 = 3,
        [ScpiName("QPSK")]
        QPSK = 0
    }
}
