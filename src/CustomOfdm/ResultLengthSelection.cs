using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Result length selection.
    /// </summary>
    public enum ResultLengthSelection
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
