using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
	/// <summary>
    /// MC Monitor Spectrum View Selection
	/// </summary>
    public enum McViewSelection
	{
		/// <summary>
		/// Result Trace
		/// </summary>
		[ScpiName("RTRace"), GuiName("Result Trace")]
		ResultTrace = 1,

		/// <summary>
        /// Carrier Information
		/// </summary>
		[ScpiName("CINFormation"), GuiName("Carrier Info")]
		CarrierInformation = 2
	}
}
