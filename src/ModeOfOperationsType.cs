using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Determines Mode Of Operation.
	/// </summary>
	public enum ModeOfOperationsType
	{
		/// <summary>
		/// None.
		/// </summary>
		[ScpiName("NONE")]
		[EnumGuiName("None")]
		None = -1,

		/// <summary>
		/// In-band, same PCI
		/// </summary>
		[ScpiName("IBSPci")]
		[EnumGuiName("InBandSamePCI")]
		InBandSamePci = 0,

		/// <summary>
		/// In-band, different PCI
		/// </summary>
		[ScpiName("IBDPci")]
		[EnumGuiName("InBandDifPCI")]
		InBandDifPci = 1,

		/// <summary>
		/// Guardband 
		/// </summary>
		[ScpiName("GBANd")]
		[EnumGuiName("GuardBand")]
		Guardband = 2,

		/// <summary>
		/// Standalone. 
		/// </summary>
		[ScpiName("SALone")]
		[EnumGuiName("StdAlone")]
		StdAlone = 3,
	}
}
