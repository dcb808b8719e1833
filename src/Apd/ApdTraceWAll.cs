using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Actual traces enumerations.
    /// </summary>
    public enum ApdTraceWAll
    {
        /// <summary>
        /// Measured1
        /// </summary>
        [ScpiName("MEAS")]
        Measured1 = 0,

        /// <summary>
        /// Measured2
        /// </summary>
        [ScpiName("MEAS2")]
        Measured2 = 1,

        /// <summary>
        /// ExceededLimit
        /// </summary>
        [ScpiName("ELIMit")]
        ExceededLimit = 2,

        /// <summary>
        /// All
        /// </summary>
        [ScpiName("ALL")]
        All = 3,

        /// <summary>
        /// None
        /// </summary>
        None = 4
    }
}
