using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Rules for the off power measurement
    /// </summary>
    public enum OffPowerMeasRules
    {
        /// <summary>
        /// Speed
        /// </summary>
        [ScpiName("SPEed"), GuiName("Speed"), EnumGuiName(UIUsage.All, "SweepSpeed")]
        Speed = 0,

        /// <summary>
        /// Accuracy
        /// </summary>
        [ScpiName("ACCuracy"), GuiName("Accuracy"), EnumGuiName(UIUsage.All, "Accuracy")]
        Accuracy = 1,
        ConfigurablePower = 2,
    }
}
