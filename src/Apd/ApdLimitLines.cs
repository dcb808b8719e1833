using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Apd Limit Lines type
    /// </summary>
    public enum ApdLimitLines
    {
        /// <summary>
        /// Limit1
        /// </summary>
        [ScpiName("LLINE1")]
        Limit1 = 1
    }
}
