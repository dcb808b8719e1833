using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Assorted levels of filtering to be used in identifying spurs.
    /// </summary>
    public enum Filtering
    {
        /// <summary>
        /// No filtering is done. This is the default value.
        /// </summary>
        [ScpiName("NONE")]
        None,

        /// <summary>
        /// Little filtering is done.
        /// </summary>
        [ScpiName("LITTle")]
        Little,

        /// <summary>
        /// Medium filtering is done.
        /// </summary>
        [ScpiName("MEDium")]
        Medium,

        /// <summary>
        /// Maximum filtering is done.
        /// </summary>
        [ScpiName("MAXimum")]
        Maximum
    }
}
