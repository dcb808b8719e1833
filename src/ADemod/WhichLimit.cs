using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Limit Line numbers
    /// </summary>
    public enum WhichLimit
    {
        /// <summary>
        /// Limit line 1
        /// </summary>
        [ScpiName("LLINE1")]
        Limit1 = 0,

        /// <summary>
        /// Limit line 2
        /// </summary>
        [ScpiName("LLINE2")]
        Limit2,

        /// <summary>
        /// Limit line 3
        /// </summary>
        [ScpiName("LLINE3")]
        Limit3,

        /// <summary>
        /// Limit line 4
        /// </summary>
        [ScpiName("LLINE4")]
        Limit4,

        /// <summary>
        /// Limit line 5
        /// </summary>
        [ScpiName("LLINE5")]
        Limit5,

        /// <summary>
        /// Limit line 6
        /// </summary>
        [ScpiName("LLINE6")]
        Limit6
    }
}
