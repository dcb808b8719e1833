/*
 * Enumerations for ISDB-T EVM windows, views, spectrum orientation, FFT start position, scaling,
 * layers, markers and axis reference positions. Most have explicit values, and many are tagged
 * with ScpiName and GuiName strings.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.Dsp;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	public enum ChannelFreqResponseWindowTypeEnum
	{
		AmpvsFreq = 0,
		PhasevsFreq = 1,
		GDvsFreq = 2
	};

	public enum QuadWindowTypeEnum
	{
		MERVsCarrier = 0,
		SegMap = 1,
		IqConstell = 2,
		Numeric = 3
	};

	/// <summary>
	/// Values run 0 to 9 in the order listed, and each member has its own SCPI token.
	/// </summary>
	public enum ViewType 
	{ 
		[ScpiName("POLar")]
		[GuiName("Polar")]
		Polar=0, 

		[ScpiName("IQERror")]
		[GuiName("I/Q Error")]
		IQError=1, 

		/// <summary>
		/// FreqResponse is 2 with token FREQuency, the same token XScaleType.Freq uses.
		/// </summary>
		[ScpiName("FREQuency")]
		[GuiName("Freq Response")]
		FreqResponse=2, 

		[ScpiName("IMPulse")]
		[GuiName("Impulse Response")]
		ImpulseResp=3,

		[ScpiName("FLATness")]
		[GuiName("Flatness")]
		Flatness=4,

		[ScpiName("TMCC")]
		[GuiName("TMCC Decoding")]
		TMCCDecoding=5,

		[ScpiName("NRESults")]
		[GuiName("Result Metrics")]
		NumericResults=6,

		[ScpiName("AC")]
		[GuiName("AC Decoding")]
		ACDecoding=7,

        [ScpiName("MERSegment")]
        [GuiName("Segment MER")]
        SegMER=8,

		[ScpiName("TMMConfig")]
		[GuiName("Tmm Config")]
		TmmConfig=9
	};

	public enum SpectrumEnum
	{
		[ScpiName("NORMal")]
		[GuiName("Normal")]
		Normal = 0,

		[ScpiName("INVert")]
		[GuiName("Invert")]
		Invert = 1
	};

	/// <summary>
	/// Each value equals the numerator in its name, so dividing by 8 gives the named fraction; for
	/// example CP_3of8 is 3, and 3/8 = 0.375. The range covers 0 through 8 inclusive.
	/// </summary>
	public enum FFTStartPosEnum
	{
		CP_0of8 = 0,
		CP_1of8 = 1,
		CP_2of8 = 2,
		CP_3of8 = 3,
		CP_4of8 = 4,
		CP_5of8 = 5,
		CP_6of8 = 6,
		CP_7of8 = 7,
		CP_8of8 = 8
	};

	/// <summary>
	/// Four explicit states, 0 to 3; Off is the default value.
	/// </summary>
	public enum AdjustNormalizeYRefValueEnum
	{
		Off = 0,
		On = 1,
		Wait = 2,
		Done = 3
	}

	/// <summary>
	/// Quad MER units
	/// </summary>
	public enum ScaleType
	{
		[ScpiName("MER")]
		[GuiName("MER")]
		MER=0,
		[ScpiName("EVM")]
		[GuiName("EVM")]
		EVM=1,
	};

	public enum EVMRefEnum
	{
		[ScpiName("RMS")]
		[GuiName("RMS")]
		RMS = 0,
		[ScpiName("MAX")]
		[GuiName("Max")]
		MAX = 1
	};

	/// <summary>
	/// All is 0 and layers A to C are 1 to 3, so the default value selects All.
	/// </summary>
	public enum LayerEnum
	{
		[ScpiName("ALL")]
		All = 0,
		[ScpiName("A")]
		A = 1,
		[ScpiName("B")]
		B = 2,
		[ScpiName("C")]
		C = 3
	}

	public enum LayerSegEnum
	{
		[ScpiName("ALL")]
		All = 0,
		[ScpiName("SEGSuper")]
		SuperSegment = 1,
		[ScpiName("LAYer")]
		Layer = 2,
		[ScpiName("SEG")]
		Segment = 3
	}
	
	public enum VecConstlnEnum
	{
		/// <summary>
		/// Token is VCONstln, unlike the VC token used by the GMSK VecConstlnType.
		/// </summary>
		[ScpiName("VCONstln")]
		[GuiName("Vec && Constln")]
		VecAndConstln = 0,
		[ScpiName("VECTor")]
		[GuiName("Vector")]
		Vector = 1,
		[ScpiName("CONStln")]
		[GuiName("Constellation")]
		Constln = 2
	}

    public enum SpectralFlatnessWindowTypeEnum
    {
        SpectralFlatnessControl = 0,
        SpectralFlatnessMetrics = 1
    }

	/// <summary>
	/// Values run 0 to 5; Polar at 0 is the default.
	/// </summary>
	public enum MarkerTrace
	{
		[ScpiName("POLar")]
		[GuiName("Polar")]
		Polar = 0,

		[ScpiName("MVCarrier")]
		[GuiName("MER/EVM vs. C/F")]
		MERVsCarr = 1,

		[ScpiName("AVCarrier")]
		[GuiName("Amptd vs. Carrier")]
		AmpVsCarr = 2,

		[ScpiName("PVCarrier")]
		[GuiName("Phase vs. Carrier")]
		PhaseVsCarr = 3,

		[ScpiName("GDVCarrier")]
		[GuiName("GD vs. Carrier")]
        GDVsCarr = 4,

		[ScpiName("AVTime")]
		[GuiName("Amptd vs. Time")]
        AmpVsTime = 5
	};

	public enum XScaleType
	{
		[ScpiName("CARRier")]
		[GuiName("Carrier")]
		Carrier = 0,
		[ScpiName("FREQuency")]
		[GuiName("Freq")]
		Freq = 1
	}

	public enum XScaleTypeForCIR
	{
		[ScpiName("TIME")]
		[GuiName("Time")]
		Time = 0,
		[ScpiName("DISTance")]
		[GuiName("Distance")]
		Distance = 1
	}

	/// <summary>
	/// Values sit on a 0 to 10 scale with Center at the midpoint 5; YRefPosition uses the same
	/// spacing.
	/// </summary>
	public enum XRefPosition
	{
		[ScpiName("LEFT")]
		Left = 0,
		[ScpiName("CENTer")]
		Center = 5,
		[ScpiName("RIGHt")]
		Right = 10
	}

	public enum YRefPosition
	{
		[ScpiName("TOP")]
		[GuiName("Top")]
		Top = 0,
		[ScpiName("CENTer")]
		[GuiName("Ctr")]
		Center = 5,
		[ScpiName("BOTTom")]
		[GuiName("Bottom")]
		Bottom = 10
	}
}
