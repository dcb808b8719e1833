using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// The type of carrier freq list - offset or absolute
	/// </summary>
	public enum McCarrierFreqType
	{
		/// <summary>
		/// Specify offset. This is the default.
		/// </summary>
		[ScpiName("OFFSet")]
		Offset,

		/// <summary>
		/// Specify absolute.
		/// </summary>
		[ScpiName("ABSolute")]
		Absolute
	}
}
