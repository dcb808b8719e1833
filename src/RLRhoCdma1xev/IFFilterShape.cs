/*
 * IF filter shapes with SCPI and GUI names: Gaussian is 0 and FlatTop is 1.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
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
