using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Sweep Time coupling rules
    /// </summary>
    public enum SweepTimeRule
    {
        /// <summary>
        /// Normal
        /// </summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        [Types.EnumGuiName("SweepTimeNormal")]
        Normal = 0,
        /// <summary>
        /// Accuracy
        /// </summary>
        [ScpiName("ACCuracy")]
        [GuiName("Accuracy")]
        [Types.EnumGuiName("SweepTimeAccuracy")]
        Accuracy = 1,
    }
}
