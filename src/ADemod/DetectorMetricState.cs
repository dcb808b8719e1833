using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Which metric to include:
    /// </summary>
    public enum DetectorMetricState
    {
        /// <summary>
        /// Show all of the above metrics; i.e. Positive Peak, Peak Average, RMS and RMS Ratio
        /// </summary>
        [ScpiName("ALL")]
        All,

        /// <summary>
        /// Only include Peak (Positive Peak)
        /// </summary>
        [ScpiName("PPK")]
        PosPeak,

        /// <summary>
        /// Only include Peak Average
        /// </summary>
        [ScpiName("PNPK")]
        PeakAverage,

        /// <summary>
        /// Only include RMS 
        /// </summary>
        [ScpiName("RMS")]
        RMS,

        /// <summary>
        /// Only include RMS Ratio
        /// </summary>
        [ScpiName("RMSRatio")]
        RMSRatio
    }
}
