using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Type of demod info to save or recall.
    /// </summary>
    public enum SaveRecallDemodInfoDataType
    {
        /// <summary>
        /// Component carrier setup
        /// </summary>
        [EnumGuiName("CCSetup")]
        CcSetup,

        /// <summary>
        /// Pilot IQ values
        /// </summary>
        [EnumGuiName("PilotIqValues")]
        PilotIq,

        /// <summary>
        /// Preamble IQ values
        /// </summary>
        [EnumGuiName("PreambleIqValues")]
        PreambleIq,

        /// <summary>
        /// Filter coefficients
        /// </summary>
        [EnumGuiName("FilterCoef")]
        FilterCoeff
    }
}
