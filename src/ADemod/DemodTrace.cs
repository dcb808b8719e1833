using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Types of demodulated traces
    /// </summary>
    public enum DemodTrace
    {
        /// <summary>
        /// Demod
        /// </summary>
        [ScpiName("DEMod")]
        [GuiName("Demod")]
        Demod,

        /// <summary>
        /// Demod Max
        /// </summary>
        [ScpiName("DMAXimum")]
        [GuiName("Demod Max")]
        DemodMax,

        /// <summary>
        /// Demod Min
        /// </summary>
        [ScpiName("DMINimum")]
        [GuiName("Demod Min")]
        DemodMin,

        /// <summary>
        /// Demod- Average
        /// </summary>
        [ScpiName("DAVerage")]
        [GuiName("Demod Avg")]
        DemodAvg
    }
}
