using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Specifies the delta marker scale when the measurement is in Log Plot field mode.</summary>
	public enum DeltaMarkerScale
    {
        /// <summary>
        /// Absolute marker value, no slope; the numbering starts at 1, so a default of zero matches
        /// no member.
        /// </summary>
        [ScpiName("ABSolute")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "Absolute")]
        Absolute = 1,
        /// <summary>
        /// Delta shown as slope per octave of frequency.
        /// </summary>
        [ScpiName("OCTave")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "OctaveSlope")]
        OctaveSlope = 2,
        [ScpiName("DECade")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "DecadeSlope")]
        DecadeSlope = 3
    }
}
