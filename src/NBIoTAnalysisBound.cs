/*
 * Names the analysis bound choices with SCPI tokens and label keys, and values start at 1, so the
 * default of 0 names no member.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum of DL Analysis Bounds for NB-IoT Demodulation
    /// </summary>
    public enum NBIoTAnalysisBound
    {
        [ScpiName("FRAMe")]
        [EnumGuiName("Frame")]
        Frame = 1,
        [ScpiName("HALF")]
        [EnumGuiName("HalfFrame")]
        HalfFrame = 2,
        [ScpiName("SUB")]
        [EnumGuiName("SubFrame")]
        SubFrame = 3,
        [ScpiName("SLOT")]
        [EnumGuiName("Slot")]
        Slot = 4,
        /// <summary>
        /// The label key here is TwoFrames_F, not the member name as for the others.
        /// </summary>
        [ScpiName("TWO")]
        [EnumGuiName("TwoFrames_F")]
        TwoFrames = 5
    }
}
