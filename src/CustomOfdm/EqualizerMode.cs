using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Equalizer mode.
    /// </summary>
    public enum EqualizerMode
    {
        /// <summary>
        /// Equal weight
        /// </summary>
        [EnumGuiName("EqualWeight")]
        EqualWeight,

        /// <summary>
        /// Least squares
        /// </summary>
        [EnumGuiName("LeastSquares")]
        LeastSquares
	}
}
