using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// This enumeration is for the polynomial coefficient fit time unit.
    /// </summary>
    public enum PolynomialCoefFitTimeUnit
    {
        /// <summary>
        /// The time starts from pulse on and ends at pulse off.
        /// </summary>
        [ScpiName("TOP")]
        [EnumGuiName("PulsePolynomialCoefFitTimeUnitPulseTop")]
        PulseTop,

        /// <summary>
        /// The time starts from the analysis start and ends at the analysis stop.
        /// </summary>
        [ScpiName("ANALysis")]
        [EnumGuiName("PulsePolynomialCoefFitTimeUnitAnalysisRegion")]
        AnalysisRegion,

        /// <summary>
        /// The time starts and ends at 50 percent of top level timing indication.
        /// </summary>
        [ScpiName("ON")]
        [EnumGuiName("PulsePolynomialCoefFitTimeUnitPulseOn")]
        PulseOn,

        /// <summary>
        /// The time starts and ends at the ranges specified by the start time and the stop time setting.
        /// </summary>
        [ScpiName("MANual")]
        [EnumGuiName("PulsePolynomialCoefFitTimeUnitTime")]
        Time
    }
}
