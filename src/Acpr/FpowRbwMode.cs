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
        Explicit,
        /// <summary>
        /// Fpow Auto: the FPOW RBW follows the emissions
        /// </summary>
        [ScpiName("FAUTo")]
        [EnumGuiName("FpowAuto")]
        FpowAuto
    }
}
