/*
 * Enums for OFDMA MAC settings. With no explicit values, each first member (AMC_Default, Normal,
 * RECTANGLE, DL_Sample, No) is its type's default.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC
{
	public enum AMCType
	{
		AMC_Default,
		AMC_2by3,
		AMC_3by2,
		AMC_1by6
	}

	public enum AllocationModeType
	{
		Normal,
		BandAMC
	}

	public enum BurstType
	{
		RECTANGLE,
		WRAPPED_SUBCH,
		WRAPPED_SYMBOL
	}
	
	public enum ChConfigSet
	{
		DL_Sample,
		DL_Wibro
	}

	public enum ChannelCorrelationType
	{
		No,
		High,
		Medium,
		Low
	}
}
