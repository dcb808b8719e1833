using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Available RBW modes
    /// </summary>
    public enum FpowRbwMode
    {
        /// <summary>
        /// Best Speed
        /// </summary>
        [ScpiName("SPEed")]
        [EnumGuiName("SweepSpeedUxa")]
        BestSpeed,

        /// <summary>
        /// Explicit
        /// </summary>
        [ScpiName("EXPLicit")]
        [EnumGuiName("Explicit")]
        Explicit
    }
}
