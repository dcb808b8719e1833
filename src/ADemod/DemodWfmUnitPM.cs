using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Available units for PM demodulation waveform
    /// </summary>
    public enum DemodWfmUnitPM
    {
        /// <summary>
        /// Radians
        /// </summary>
        [ScpiName("RADian")]
        [EnumGuiName("rad")]
        Radian,

        /// <summary>
        /// Degrees
        /// </summary>
        [ScpiName("DEGRee")]
        [EnumGuiName("deg")]
        Degree,
    }
}
