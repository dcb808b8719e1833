/*
 * Enums for carrier configuration sets, marker sources and radio format; NONE, the first member,
 * is MarkerSourceType's default.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager
{
	public enum CarrierConfigrationSet
	{
		OFDMA_PHY_1Carr,
		OFDMA_MAC_1Carr,
		OFDMA_PHY_Wibro_1FA,
		OFDMA_PHY_Wibro_3FA,
		OFDMA_PHY_Wibro_6FA,
		OFDMA_MAC_Wibro_RxTest
	}
	
	public enum MarkerSourceType
	{
		NONE,
		WAVEFORM_START,
		FRAME_START,
		ALC_HOLD,
		BURST_ENVELOPE
	}

	public enum RadioFormatType
	{
		OFDMA_PHY,
		OFDMA_MAC
	}
}
