using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// The unit type to use for RMS Noise measurments.
    /// </summary>
    public enum MarkerRmsNoiseType
    {
        /// <summary>
        ///  Calculation in degree.
        /// </summary>
        [ScpiName("DEGRee")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "MarkerRmsNoiseUnitType_Degree")]
        Degree = 1,

        /// <summary>
        /// Calculation in radians.
        /// </summary>
        [ScpiName("RADian")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "MarkerRmsNoiseUnitType_Radian")]
        Radian = 2,

        /// <summary>
        /// Calculation in seconds.
        /// </summary>
        [ScpiName("JITTer")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "MarkerRmsNoiseUnitType_Jitter")]
        Jitter = 3,

        /// <summary>
        /// Calculation is by normalized so carrier is at 0.
        /// </summary>
        [ScpiName("DBC")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "MarkerRmsNoiseUnitType_dBc")]
        dBc = 4
    }
}
