using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Constellation normalize type
    /// </summary>
    public enum ConstlnNormalizeType
    {
        /// <summary>
        /// Peak power magnitude
        /// </summary>
        [ScpiName("PEAK")]
        [GuiName("Peak Mag")]
        [EnumGuiName("NormalizeTypePeakMag")]
        PeakMag,

        /// <summary>
        /// RMS power
        /// </summary>
        [ScpiName("RMS")]
        [GuiName("RMS Power")]
        [EnumGuiName("NormalizeTypeRmsPower")]
        RmsPower
    }
}
