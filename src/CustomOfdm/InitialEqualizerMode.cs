using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Initial equalizer mode.
    /// </summary>
    public enum InitialEqualizerMode
    {
        /// <summary>
        /// Automatic
        /// </summary>
        [EnumGuiName("CommonAuto")]
        Automatic,

        /// <summary>
        /// Manual
        /// </summary>
        [EnumGuiName("CommonMan")]
        Manual
    }
}
