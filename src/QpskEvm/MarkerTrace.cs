/*
 * QPSK EVM marker traces with GUI labels and SCPI names. Values start at 2, so 0 and 1 name no
 * member.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using Keysight.Ccl.Api.UI;

    public enum MarkerTrace
    {
        [GuiName("EVM"), ScpiName("EVM")]
        Evm = 2,
        [GuiName("Mag Error"), ScpiName("MERRor")]
        MagError = 3,
        [ScpiName("PERRor"), GuiName("Phase Error")]
        PhaseError = 4,
        [GuiName("I/Q Polar"), ScpiName("POLar")]
        Polar = 5
    }
}
