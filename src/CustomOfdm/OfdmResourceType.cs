using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// OFDM resource type.
    /// </summary>
    public enum OfdmResourceType
    {
        /// <summary>
        /// Data
        /// </summary>
        [EnumGuiName("Data")]
        Data = 0,

        /// <summary>
        /// Pilot
        /// </summary>
        [EnumGuiName("Pilot")]
        Pilot = 1,

        /// <summary>
        /// Unknown pilot
        /// </summary>
        [EnumGuiName("UnknownPilot")]
        UnknownPilot = 2,

        /// <summary>
        /// Preamble
        /// </summary>
        [EnumGuiName("Preamble")]
        Preamble = 3,

        /// <summary>
        /// Unspecified
        /// </summary>
        [EnumGuiName("Unspecified")]
        Unspecified = 5
    }
}
