using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// View Selection
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// Burst
        /// </summary>
        [ScpiName("ALL")]
        Burst = 1,

        /// <summary>
        /// Rise and Fall
        /// </summary>
        [ScpiName("BOTH")]
        RiseAndFall = 2
    }
}
