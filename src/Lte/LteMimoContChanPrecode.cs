using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
	/// <summary> Specifies the pre-coding method of the PDCCH Physical Downlink Control Channel </summary>
    public enum LteMimoContChanPrecode
	{
		/// <summary> Off </summary>
		[ScpiName("OFF")]
		Off = 1,
		
		/// <summary> Tx Diversity </summary>
		[ScpiName("TXDiversity")]
		TxDiversity = 2,
		
		/// <summary> Joint Equalization </summary>
		[ScpiName("JEQualization")]
		[EnumGuiName("JointEqualizer")] 
		JointEqualization = 3
	}
}
