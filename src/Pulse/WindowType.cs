/*
 * Window functions for the pulse measurement, each mapped to a SCPI mnemonic and a GUI name key.
 * Member values are explicit and do not follow declaration order.
 */
namespace BriroDor.Measurements.Pulse
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum WindowType
    {
        /// <summary>
        /// BlackmanHarris is 4 and Uniform is 0, so a cast from int picks a member by its numeric
        /// value, not by its place in this list.
        /// </summary>
        [ScpiName("BHARris"), EnumGuiName("FilterTypeBlackmanHarris", (string) null, (string) null, (string) null)]
        BlackmanHarris = 4,
        [ScpiName("FLATtop"), EnumGuiName("FftWindowTypeFlatTop", (string) null, (string) null, (string) null)]
        FlatTop = 3,
        [ScpiName("GTOP"), EnumGuiName("FftWindowTypeGaussianTop", (string) null, (string) null, (string) null)]
        GaussianTop = 2,
        [ScpiName("GAUSsian"), EnumGuiName("FilterTypeGaussian", (string) null, (string) null, (string) null)]
        Gaussian = 6,
        [ScpiName("HANNing"), EnumGuiName("FilterTypeHanning", (string) null, (string) null, (string) null)]
        Hanning = 1,
        /// <summary>
        /// This mnemonic is all uppercase, so it has no separate short form.
        /// </summary>
        [ScpiName("KB70"), EnumGuiName("FftWindowTypeKaiserBessel", (string) null, (string) null, (string) null)]
        KaiserBessel = 5,
        [ScpiName("UNIForm"), EnumGuiName("FftWindowTypeUniform", (string) null, (string) null, (string) null)]
        Uniform = 0
    }
}
