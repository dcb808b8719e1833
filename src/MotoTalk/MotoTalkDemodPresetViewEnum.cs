using BriroDor.Common;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MotoTalk
{
    /// <summary>
    /// Represents the operational state of the MotoTalk Demod Preset view.
    /// </summary>
    public enum MotoTalkDemodPresetViewEnum
    {
        /// <summary>
        /// MotoTalk A/B
        /// </summary>
        [ScpiName("TSTD")]
        TestStandard = 0,

        /// <summary>
        /// MotoTalk C
        /// </summary>
        [ScpiName("SLOT")]
        Slot = 1
    }

}
