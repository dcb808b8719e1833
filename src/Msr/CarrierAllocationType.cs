using BriroDor.Common;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Msr
{
	/// <summary>
	/// The parameter is the allocation method of the carrier, contiguous or non-contiguous
	/// </summary>
    public enum CarrierAllocationType
	{
		/// <summary>
		/// SCPI command text for CONTiguous
		/// </summary>
		[ScpiName("CONTiguous"), GuiName("Contiguous")] Contiguous = 0,

		/// <summary>
		/// SCPI command text for NCONtiguous
		/// </summary>
		[ScpiName("NCONtiguous"), GuiName("Non-Contiguous")] NonContiguous = 1,
		[ScpiName("CONTiguous"), GuiName("Contiguous")] OneSlot = Contiguous,
	}
}
