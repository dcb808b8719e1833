using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Kind of Reference signal and data are used for channel estimation </summary>
    public enum LteEqTraining
    {
        /// <summary> EVM computation is done without channel equalization </summary>
        [ScpiName("OFF")]
        [EnumGuiName("CommonOff")]
        Off = 1,
        /// <summary> EVM computation is done on the bais of only reference signal as training </summary>
        [ScpiName("RS")]
        [EnumGuiName("LteRsOnly")]
        RS = 2,
        /// <summary> EVM computation is done based on Reference signal and known data bits as training </summary>
        [ScpiName("RSData")]
        [EnumGuiName("LteRsData")]
        RSD = 3
    }
}
