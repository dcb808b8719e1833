using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Mode setting for MarkerFunction Low Pass Filter command.
    /// </summary>
    public enum LowPassFilterMode
    {
        /// <summary>
        /// LPF Mode "ALL" setting. 
        /// </summary>
        [ScpiName("ALL")]
        All,
        /// <summary>
        /// LPF Mode "HIGHest" setting.
        /// </summary>
        [ScpiName("HIGHest")]
        Highest
    }
}
