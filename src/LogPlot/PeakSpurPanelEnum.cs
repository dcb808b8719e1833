using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Identifies the active window when NextSpur is configured.</summary>
	public enum PeakSpurPanelEnum
	{
		/// <summary>next spur.</summary>
		NextSpur = 1,
		
		/// <summary>next spur left.</summary>
		NextSpurLeft = 2,
		
		/// <summary>next spur right.</summary>
		NextSpurRight = 3
	}
}
