using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>The Marker Function type to use.</summary>
    public enum MarkerFunctionType
    {
        /// <summary> 
        /// Measurement is RMS noise. 
        /// </summary>
        [ScpiName("RMSNoise")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel, "MarkerFunc_RMSNoiseLong", UIUsage.FieldPanelShortLabel, "MarkerFunc_RMSNoiseShort")]
		RMSNoise = 1,

        /// <summary> 
        /// Measurement is residual FM. 
        /// </summary>
        [ScpiName("RFM")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel, "MarkerFunc_ResidualFMLong", UIUsage.FieldPanelShortLabel, "MarkerFunc_ResidualFMShort")]
		ResidualFM = 2,

        /// <summary> 
        /// No measurement. 
        /// </summary>
        [ScpiName("OFF")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "CommonOff")]
        Off = 3,

        /// <summary>
        /// The average of the N-measurementP or Q values taken at a given fixed offset frequency (Nsweep = NAvgLog * NSummation)
        /// </summary>
        [ScpiName("AVERage")]
		[EnumGuiName(UIUsage.FieldPanelLongLabel, "MarkerFunc_AverageLong", UIUsage.FieldPanelShortLabel, "MarkerFunc_AverageShort")]
		Average = 4
    }
}
