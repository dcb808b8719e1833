using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Define parameters that controls the search (accumulator)
    /// </summary>
    public enum MeasControl
    {
        /// <summary>
        /// Repeat search and accumulate data points
        /// </summary>
        [ScpiName("ALL")]
        [EnumGuiName("AllSignals")]
        All = 0,

        /// <summary>
        /// Stop search when marked signals are checked.
        /// </summary>
        [ScpiName("MARKed")]
        [EnumGuiName("MarkedSignals")]
        Marked
    }
}
