using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The current IF filter BW
    /// </summary>
    public enum AnalogFilterBwcc
    {
        /// <summary>
        /// Filter bandwidth is F_80_KHZ
        /// </summary>
        [ScpiName(values: new string[] { "F80" })]
        F80 = 0,

        /// <summary>
        /// Filter bandwidth is F_36_KHZ
        /// </summary>
        [ScpiName(values: new string[] { "F36" })]
        F36 = 1,
    }
}
