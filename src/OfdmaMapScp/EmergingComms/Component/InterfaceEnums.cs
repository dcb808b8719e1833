/*
 * Enum types for an OFDMA component's bandwidth, connection state, FFT size, frame duration,
 * sampling ratio, guard period, link, oversampling, output mode, polarity, reference spec and run
 * state. No member has an explicit value, so each member's integer is its position from 0. For
 * example, BW_0125 is 0 and BW_2800 is 11, and inserting a member shifts every later value.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component
{
	public enum BandwidthType 
	{
		BW_0125,
		BW_0350,
		BW_04375,
		BW_0500,
		BW_0700,
		BW_0875,
		BW_1000,
		BW_1400,
		BW_1500,
		BW_1750,
		BW_2000,
		BW_2800
	}

	public enum ConnectStatus
	{
		No_Target,
		Checking_Now,
		Not_Connected,
		Connected,
		Unknown
	}

	public enum FFTSizeType
	{
		FFTSize_512,
		FFTSize_1024,
		FFTSize_2048
	}
	public enum FrameDurationType
	{
		FT_020,
		FT_025,
		FT_040,
		FT_050,
		FT_080,
		FT_100,
		FT_125,
		FT_200,
		CONTINUOUS
	}
	public enum FsPerBWType
	{
		FsPerBW_8_7,
		FsPerBW_28_25
	}
	public enum GuardPeriodType
	{
		GuardPeriod_1_4,
		GuardPeriod_1_8,
		GuardPeriod_1_16,
		GuardPeriod_1_32
	}
	public enum LinkType
	{
		DOWNLINK,
		UPLINK
	}
	public enum OversampleRatioType
	{
		/// <summary>
		/// OV_AUTO takes 0, so OV_1 is 1 and OV_64 is 7; the integers do not match the numbers in
		/// the names.
		/// </summary>
		OV_AUTO,
		OV_1,
		OV_2,
		OV_4,
		OV_8,
		OV_16,
		OV_32,
		OV_64
	}
	public enum OutputModeType
	{
		DL_ONLY_TDD,
		DL_ONLY_FDD,
		UL_ONLY_TDD,
		UL_ONLY_FDD,
		BOTH_TDD
	}
	public enum Polarity
	{
		Positive,
		Negative
	}
	public enum ReferenceSpecType
	{
		COR1_D2,
		COR1_D3,
		COR1_D5
	}
	public enum RunStatus
	{
		Error,
		Init,
		Calc,
		STOP,
		RUN
	}
}
