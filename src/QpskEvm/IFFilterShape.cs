/*
 * IF filter shapes for QPSK EVM, each with a SCPI name. Gaussian is 0 and FlatTop is 1.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using Keysight.Ccl.Api.UI;

    public enum IFFilterShape
    {
        [ScpiName("GAUSsian"), GuiName("Gaussian")]
        Gaussian = 0,
        [ScpiName("FLATtop"), GuiName("Flattop")]
        FlatTop = 1
    }
}
