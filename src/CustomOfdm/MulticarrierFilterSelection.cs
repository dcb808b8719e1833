using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Multicarrier filter selection.
    /// </summary>
    public enum MulticarrierFilterSelection
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumGuiName("None")]
        None,

        /// <summary>
        /// Arbitrary
        /// </summary>
        [EnumGuiName("Arbitrary")]
        Arbitrary,

        /// <summary>
        /// Windowed sinc
        /// </summary>
        [EnumGuiName("WindowedSinc")]
        WindowedSinc,

        /// <summary>
        /// Remez
        /// </summary>
        [EnumGuiName("Remez")]
        Remez
    }
}
