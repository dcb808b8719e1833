using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Available filter bandwidth types
    /// </summary>
    public enum FilterBW
    {
        /// <summary>
        /// Filter is under -3dB
        /// </summary>
        [ScpiName("DB3")]
        [GuiName("-3 dB")]
        [EnumGuiName("FilterType3dB")]
        Minus3dB,

        /// <summary>
        /// Filter is under -6dB
        /// </summary>
        [ScpiName("DB6")]
        [GuiName("-6 dB")]
        [EnumGuiName("FilterType6dB")]
        Minus6dB
    }
}
