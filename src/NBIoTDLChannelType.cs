using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum of DL Allocation Type for NB-IoT Demodulation
    /// </summary>
    public enum NBIoTDLChannelType
    {
        /// <summary>
        /// Other = 0, so an unset value maps to Other and not to a channel type.
        /// </summary>
        [ScpiName("OTHer")]
        [EnumGuiName("Other")]
        Other = 0,
        [ScpiName("NPDCch")]
        [EnumGuiName("NPDCCH")]
        NPDCCH = 1,
        [ScpiName("NPDSch")]
        [EnumGuiName("NPDSCH")]
        NPDSCH = 2
    }
}
