using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
	/// <summary> Method to decode the received PDSCH data </summary>
    public enum LteMimoDecoding
	{
		/// <summary> No decoding method </summary>
		[ScpiName("NONE")]
		[EnumGuiName("None")]
        Off = 1,
		
		/// <summary> Joint Equalization </summary>
		[ScpiName("JEQualizer")]
		[EnumGuiName("JointEqualizer")]
        JointEqualization = 2,
    	
		/// <summary> GPP MIMO </summary>
		[ScpiName("GPPMimo")]
		[EnumGuiName("ThreeGppMimo")]
        GPPMimo = 3
	}
}
