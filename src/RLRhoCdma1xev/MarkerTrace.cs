/*
 * Marker traces with SCPI names only. Evm through Polar use values 2 to 5, and CDPower is 8.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum MarkerTrace
    {
        [ScpiName("CDPower")]
        CDPower = 8,
        [ScpiName("EVM")]
        Evm = 2,
        [ScpiName("MERRor")]
        MagError = 3,
        [ScpiName("PERRor")]
        PhaseError = 4,
        [ScpiName("POLar")]
        Polar = 5
    }
}
