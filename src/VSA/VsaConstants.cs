/*
 * Collects the enumerations and string keys the VSA code shares for display layouts, input setup,
 * averaging, demodulation formats, filters, capture and trace data. Several enums are built on
 * others: DisplayWithMarkerTableLayoutType shifts DisplayLayoutType by 8, the two trace-result
 * count enums reuse chosen DisplayLayoutType values, and CpmIndexUI mirrors CpmIndex with an extra
 * Auto. DataStateKeys closes the file with string constants for axis, time, LED and title keys.
 */
namespace BriroDor.Measurements.VSA
{
	#region constants and enums for UI

	/// <summary>
	/// Single to Grid3x2 take 0 to 7 in declaration order, which is not grouped by shape: Stack3,
	/// at 4, comes after Grid2x2, at 3.
	/// </summary>
	public enum DisplayLayoutType
	{
		[Keysight.Ccl.Api.UI.ScpiName("SINGle")]
		Single,
		[Keysight.Ccl.Api.UI.ScpiName("TWO")]
		Stack2,
		[Keysight.Ccl.Api.UI.ScpiName("FOUR")]
		Stack4,
		[Keysight.Ccl.Api.UI.ScpiName("QUAD")]
		Grid2x2,
		[Keysight.Ccl.Api.UI.ScpiName("TRI")]
		Stack3,
		[Keysight.Ccl.Api.UI.ScpiName("SIX")]
		Stack6,
		[Keysight.Ccl.Api.UI.ScpiName("GR2X3")]
		Grid2x3,
		[Keysight.Ccl.Api.UI.ScpiName("GR3X2")]
		Grid3x2,
	}

	/// <summary>
	/// Each member equals its DisplayLayoutType namesake plus 8, for example Grid2x2 3 becomes 11.
	/// The ranges 0 to 7 and 8 to 15 never overlap, and subtracting 8 recovers the plain layout.
	/// </summary>
	public enum DisplayWithMarkerTableLayoutType
	{
		Single = 8,
		Stack2 = 9,
		Stack4 = 10,
		Grid2x2 = 11,
		Stack3 = 12,
		Stack6 = 13,
		Grid2x3 = 14,
		Grid3x2 = 15,
	}
	
	/// <summary>
	/// Holds only the stacked layouts and reuses their DisplayLayoutType values (Stack2 1, Stack4
	/// 2, Stack3 4, Stack6 5), so a cast either way keeps the layout.
	/// </summary>
	public enum TraceResultWindowCountType
	{
		Stack2 = DisplayLayoutType.Stack2,
		Stack4 = DisplayLayoutType.Stack4,
		Stack3 = DisplayLayoutType.Stack3,
		Stack6 = DisplayLayoutType.Stack6,
	}

	/// <summary>
	/// Holds the grid layouts with their DisplayLayoutType values 3, 6 and 7. Together with
	/// TraceResultWindowCountType it covers every layout except Single.
	/// </summary>
	public enum TraceResultGridCountType
	{
		Grid2x2 = DisplayLayoutType.Grid2x2,
		Grid2x3 = DisplayLayoutType.Grid2x3,
		Grid3x2 = DisplayLayoutType.Grid3x2,
	}

	/// <summary>
	/// Backed by short rather than int, so a value takes two bytes; Narrow is 0 and Wide is 1.
	/// </summary>
	public enum ExtRefLockBwHwParmType : short
	{
		Narrow,
		Wide,
	};

	#endregion

	#region constants and enums for generic vsa
    public enum ConnectorType
    {
        Unbalanced,
        Balanced,
    }

    public enum CoupleType
    {
        AC,
        DC,
    }

    //enums that are in public methods
    public enum AvgMode
    {
        [Keysight.Ccl.Api.UI.ScpiName("EXPonential")]
        Exponential,
        [Keysight.Ccl.Api.UI.ScpiName("REPeat")]
        Repeat,
    };


	/// <summary>
	/// Hardware is 0 and so the default source.
	/// </summary>
	public enum DataSourceType
	{
        [Keysight.Ccl.Api.UI.ScpiName("HARdware")]
        Hardware, 
        [Keysight.Ccl.Api.UI.ScpiName("RECording")]
		Recording
	}

	/// <summary>
	/// Positional values are Ch1 0, Ch2 1, IQCh1 2, Ch3 3, Ch4 4, IQCh2 5 and Exm 6, so each IQ
	/// member follows a pair of channel members.
	/// </summary>
	public enum ChanConfigType
	{
		Ch1,	 
		Ch2,	
		IQCh1,
		Ch3,	 
		Ch4,	
		IQCh2,
		Exm
	}

	/// <summary>
	/// StartStop is set to -1 rather than 1, so code that compares or casts these values meets a
	/// negative number; CenterSpan 0 is the default.
	/// </summary>
	public enum FreqAnnotationType
	{
        [Keysight.Ccl.Api.UI.ScpiName("CSPan")]
        CenterSpan		        = 0, 	
        [Keysight.Ccl.Api.UI.ScpiName("SSTop")]
        StartStop		        = -1	
	}
	
	public enum FrequencyUnit
	{
        [Keysight.Ccl.Api.UI.ScpiName("HZ")]
        Hz,
        [Keysight.Ccl.Api.UI.ScpiName("CARRier")]
        Carrier,
    }


    #endregion

	#region enum for analog demod app
    public enum AnalogDemodType
    {
        [Keysight.Ccl.Api.UI.ScpiName("AM")]
        AM,
        [Keysight.Ccl.Api.UI.ScpiName("FM")]
        FM,
        [Keysight.Ccl.Api.UI.ScpiName("PM")]
        PM
    };


    public enum AMDemodUnitType
    {
        [Keysight.Ccl.Api.UI.ScpiName("AM")]
        Am,
        [Keysight.Ccl.Api.UI.ScpiName("PCT")]
        Pct
    };

    #endregion

    #region AcpEnums
    public enum AcpMethod
    {
        [Keysight.Ccl.Api.UI.ScpiName("IBW")]
        IntegBW,
        [Keysight.Ccl.Api.UI.ScpiName("RRC")]
        RRCWeight
    };

    #endregion

    #region Customer view presets
    /// <summary>
    /// The single preset, Demod, maps to the SCPI keyword QUAD, which DisplayLayoutType also uses
    /// for Grid2x2.
    /// </summary>
    public enum DemodViewPresets
    {
        [Keysight.Ccl.Api.UI.ScpiName("QUAD")]
        Demod,
    }

    public enum AnDemodViewPresets
    {
        [Keysight.Ccl.Api.UI.ScpiName("DSPectrum")]
        SpectrumTime,
        [Keysight.Ccl.Api.UI.ScpiName("STATistics")]
        Statistics,
    }

    #endregion

    #region OFDM MeasurementSetup enums

    public enum CpmIndex
    {
        [Keysight.Ccl.Api.UI.ScpiName("I12I13")] 
        TwelveSixteenthsAndThirteenSixteenths,

        [Keysight.Ccl.Api.UI.ScpiName("I7I10")]
        SevenSixteenthsAndTenSixteenths,

        [Keysight.Ccl.Api.UI.ScpiName("I6I7")]
        SixSixteenthsAndSevenSixteenths,

        [Keysight.Ccl.Api.UI.ScpiName("I5I6")]
        FiveSixteenthsAndSixSixteenths,

        [Keysight.Ccl.Api.UI.ScpiName("I4I5")]
        FourSixteenthsAndFiveSixteenths,

        [Keysight.Ccl.Api.UI.ScpiName("MSK")]
        MinimumShiftKeying,

        [Keysight.Ccl.Api.UI.ScpiName("HCPM")]
        HCPM
    }

    /// <summary>
    /// Auto is -1, and every other member copies its CpmIndex value. Any value other than Auto
    /// therefore casts straight to CpmIndex, while casting Auto gives -1, which names no CpmIndex
    /// member.
    /// </summary>
    public enum CpmIndexUI
    {
        Auto = -1,
        TwelveSixteenthsAndThirteenSixteenths = CpmIndex.TwelveSixteenthsAndThirteenSixteenths,
        SevenSixteenthsAndTenSixteenths = CpmIndex.SevenSixteenthsAndTenSixteenths,
        SixSixteenthsAndSevenSixteenths = CpmIndex.SixSixteenthsAndSevenSixteenths,
        FiveSixteenthsAndSixSixteenths = CpmIndex.FiveSixteenthsAndSixSixteenths,
        FourSixteenthsAndFiveSixteenths = CpmIndex.FourSixteenthsAndFiveSixteenths,
        MinimumShiftKeying = CpmIndex.MinimumShiftKeying,
        HCPM = CpmIndex.HCPM
    }


    public enum CodeOrder
    {
        [Keysight.Ccl.Api.UI.ScpiName("HADamard")]
        Hadamard,

        [Keysight.Ccl.Api.UI.ScpiName("BREVerse")]
        BitReverse
    };

    #endregion

    #region Advanced (Modulation measurement setup enums)

    /// <summary>
    /// Off is 0, so an unset value equals Off.
    /// </summary>
    public enum FixedEQMode
    {
        [Keysight.Ccl.Api.UI.ScpiName("OFF")]
        Off,

        [Keysight.Ccl.Api.UI.ScpiName("NORMal")]
        Normal,

        [Keysight.Ccl.Api.UI.ScpiName("INVert")]
        Invert,
    }

    #endregion

    #region Filter and average enums

    /// <summary>
    /// Values are explicit, so reordering members leaves them unchanged. They run from 0 to 36
    /// without gaps and then jump to SOQPSK at 42, leaving 37 to 41 unnamed. Some SCPI keywords
    /// differ from the member names, such as MSK1 for MSK, EDGE for PSKEDGE and DPSK8 for D8PSK.
    /// </summary>
    public enum Format
    {
        [Keysight.Ccl.Api.UI.ScpiName("QAM16")]
        QAM16 = 0,

        [Keysight.Ccl.Api.UI.ScpiName("QAM32")]
        QAM32 = 1,

        [Keysight.Ccl.Api.UI.ScpiName("QAM64")]
        QAM64 = 2,

        [Keysight.Ccl.Api.UI.ScpiName("QAM256")]
        QAM256 = 3,

        [Keysight.Ccl.Api.UI.ScpiName("QPSK")]
        QPSK = 4,
        
        [Keysight.Ccl.Api.UI.ScpiName("DQPSK")]
        DQPSK = 5,
        
        [Keysight.Ccl.Api.UI.ScpiName("PI4DQPSK")]
        Pi4DQPSK = 6,
        
        [Keysight.Ccl.Api.UI.ScpiName("OQPSK")]
        OffsetQPSK = 7,
        
        [Keysight.Ccl.Api.UI.ScpiName("BPSK")]
        BPSK = 8,

        [Keysight.Ccl.Api.UI.ScpiName("PSK8")]
        PSK8 = 9,

        [Keysight.Ccl.Api.UI.ScpiName("MSK1")]
        MSK = 10,
        [Keysight.Ccl.Api.UI.ScpiName("MSK2")]
        MSK2 = 11,

        [Keysight.Ccl.Api.UI.ScpiName("FSK2")]
        FSK2 = 12,

        [Keysight.Ccl.Api.UI.ScpiName("FSK4")]
        FSK4 = 13,

        [Keysight.Ccl.Api.UI.ScpiName("MQAM4")]
        MQAM4 = 14,
        [Keysight.Ccl.Api.UI.ScpiName("MQAM16")]
        MQAM16 = 15,
        [Keysight.Ccl.Api.UI.ScpiName("MQAM64")]
        MQAM64 = 16,

        [Keysight.Ccl.Api.UI.ScpiName("DVBQAM16")]
        DVBQAM16 = 17,
        [Keysight.Ccl.Api.UI.ScpiName("DVBQAM32")]
        DVBQAM32 = 18,
        [Keysight.Ccl.Api.UI.ScpiName("DVBQAM64")]
        DVBQAM64 = 19,

        [Keysight.Ccl.Api.UI.ScpiName("VSB8")]
        VSB8 = 20,
        [Keysight.Ccl.Api.UI.ScpiName("VSB16")]
        VSB16 = 21,

        [Keysight.Ccl.Api.UI.ScpiName("EDGE")]
        PSKEDGE = 22,
        
        [Keysight.Ccl.Api.UI.ScpiName("FSK8")]
        FSK8 = 23,

        [Keysight.Ccl.Api.UI.ScpiName("FSK16")]
        FSK16 = 24,

        [Keysight.Ccl.Api.UI.ScpiName("QAM128")]
        QAM128 = 25,
        
        [Keysight.Ccl.Api.UI.ScpiName("DPSK8")]
        D8PSK = 26,
        
        [Keysight.Ccl.Api.UI.ScpiName("QAM512")]
        QAM512 = 27,

        [Keysight.Ccl.Api.UI.ScpiName("QAM1024")]
        QAM1024 = 28,

        [Keysight.Ccl.Api.UI.ScpiName("APSK16")]
        APSK16 = 29,
        
        [Keysight.Ccl.Api.UI.ScpiName("DVBAPSK16")]
        APSK16DVB = 30,
        
        [Keysight.Ccl.Api.UI.ScpiName("APSK32")]
        APSK32 = 31,
        
        [Keysight.Ccl.Api.UI.ScpiName("DVBAPSK32")]
        APSK32DVB = 32,
        
        [Keysight.Ccl.Api.UI.ScpiName("DVBQAM128")]
        DVBQAM128 = 33,
        [Keysight.Ccl.Api.UI.ScpiName("DVBQAM256")]
        DVBQAM256 = 34,
        [Keysight.Ccl.Api.UI.ScpiName("PI8DPSK8")]
        Pi8D8PSK = 35,
        [Keysight.Ccl.Api.UI.ScpiName("CPMFM")]
        CPMFM = 36,
        [Keysight.Ccl.Api.UI.ScpiName("SOQPSKTG")]
        SOQPSK = 42
    }

    #endregion

    #region fft related enums
    public enum FftWindowType
    {
        [Keysight.Ccl.Api.UI.ScpiName("UNIForm")]
        Uniform,
        [Keysight.Ccl.Api.UI.ScpiName("HANNing")]
        Hanning,
        [Keysight.Ccl.Api.UI.ScpiName("GAUSsian")]
        Gaussian,
        [Keysight.Ccl.Api.UI.ScpiName("FLATtop")]
        FlatTop,
        /// <summary>
        /// Rectangular is an alias of Uniform, with the same value 0 and SCPI keyword, so the two
        /// cannot be told apart at run time. Converting 0 back to a name may yield either one.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("UNIForm")]
        Rectangular = Uniform,
    }
    #endregion

    #region Apps Core enums
    public enum AvgType
    {
        [Keysight.Ccl.Api.UI.ScpiName("RMS")]
        RMS,
        [Keysight.Ccl.Api.UI.ScpiName("TIME")]
        Time,
        [Keysight.Ccl.Api.UI.ScpiName("MAXimum")]
        Max,
    };
    #endregion

    #region Demod Files related enums
    /// <summary>
    /// Lite is 0 and thus the default level.
    /// </summary>
    public enum AppLicenseLevel
    {
        Lite,
        Full,
    }
    #endregion

    #region Avg Acq and hold related enums
    /// <summary>
    /// Off is 0, so an unset value equals Off; the other eleven members follow positionally.
    /// </summary>
    public enum AverageStyle
    {
        Off,
        Rms,
        RmsExp,
        Time,
        TimeExp,
        PeakHold,
        MinPeakHold,
        StablePeakHold,
        StableMinPeakHold,
        Fast,
        Sparta,
        Continuous,
    }
    #endregion

	#region DrawEngine related enums

	/// <summary>
	/// Connected is 0, so an unset status reads as Connected rather than Disconnected.
	/// </summary>
	public enum DrawEngineStatus
	{
		Connected,
		Disconnected,
		ConnectionPending,
		NeedsReattach,
	}

	#endregion

	#region FilterType related enums

	/// <summary>
	/// Values are positional, from None 0 through RaisedCosine4Symbol 16, so inserting a member
	/// anywhere but the end renumbers every member after it.
	/// </summary>
	public enum FilterType
	{
		None,
		Rectangular,
		RaisedCosine,
		RootRaisedCosine,
		TimeRaisedCosine,
		Gaussian,
		UserDefined,
		LowPass,
		Is95Baseband,
		Is95BaseEq,
		EdgeRef,
		EdgeMeas,
		HalfSine,
		Rectangular1Symbol,
		RaisedCosine3Symbol,
        SoqpskTg,
        RaisedCosine4Symbol,
	}
	
	#endregion

	#region Trace Led related enums

	/// <summary>
	/// None is 0, and the members run to MOTOTALK at 18 without SCPI names; inserting one renumbers
	/// those after it.
	/// </summary>
	public enum ConfigDemodType
	{
		None,
		Analog,
		Digital,
		ThreeGpp,
		Cdma2000,
		OFDM,
		DSSS,
		OnexEVDO,
		TDSCDMA,
		WMAN,
		SAM,
		OFDMA,
		TEDS,
		OFDM11n,
		MBOFDM,
        RFID,
        LTE,
        iDEN,
        MOTOTALK
	}

	#endregion

	#region CalcData related

	/// <summary>
	/// Values start at X 1 and end at LL 5, so 0 names no part.
	/// </summary>
	public enum CalcDataPartType
	{
		[Keysight.Ccl.Api.UI.ScpiName("X")]
		X=1,
		[Keysight.Ccl.Api.UI.ScpiName("Y")]
		Y=2,
		[Keysight.Ccl.Api.UI.ScpiName("XY")]
		XY=3,
		[Keysight.Ccl.Api.UI.ScpiName("UL")]
		UL=4,
		[Keysight.Ccl.Api.UI.ScpiName("LL")]
		LL=5,
	}

	/// <summary>
	/// None is 0 and the default.
	/// </summary>
	public enum CalcDataValueType
	{
		[Keysight.Ccl.Api.UI.ScpiName("NONE")]
		None,
		[Keysight.Ccl.Api.UI.ScpiName("NUMBer")]
		Number,
		[Keysight.Ccl.Api.UI.ScpiName("STRing")]
		String
	}

	#endregion
	
	#region Capture

	/// <summary>
	/// Backed by short like ExtRefLockBwHwParmType; Auto is 0 and so the default.
	/// </summary>
	public enum CaptureBitPackingType : short
	{
		[Keysight.Ccl.Api.UI.ScpiName("AUTO")]
		Auto,
		[Keysight.Ccl.Api.UI.ScpiName("BIT32")]
		Bit32,
		[Keysight.Ccl.Api.UI.ScpiName("BIT64")]
		Bit64
	}

	#endregion

    #region DataStateKeys related

    /// <summary>
    /// The members are const, so their text is compiled into every assembly that uses them, and a
    /// changed value reaches a caller only after that caller is rebuilt. Several values differ from
    /// their names, such as TimeSeconds holding TimeSec and TraceLedOldBits holding TrcLedBitsOld,
    /// so lookups must go through the constant, not through the member name as text.
    /// </summary>
    public static class DataStateKeys
    {
        public const string XStart              = "XStart";
        public const string XDelta              = "XDelta";

        public const string XDomain             = "XDomain";
        public const string XUnit               = "XUnit";
        public const string YUnit               = "YUnit";

        public const string TimeString          = "TimeString";
        public const string TimeSeconds         = "TimeSec";

        public const string TraceLedBits        = "TrcLedBits";
        public const string TraceLedOldBits     = "TrcLedBitsOld";
        public const string TraceLedText        = "TrcLedStr";
        public const string TraceLedReason      = "TrcLedReason";
        public const string TraceLedBold        = "TrcLedBold";

        public const string TraceTitle          = "TrcTtl";
        public const string TraceTitleBits      = "TrcTtlBits";

        public const string TraceTitleChannelPrefix     = "TrcTtlChPrefix";
        public const string TraceTitleModulationPrefix  = "TrcTtlModPrefix";
        public const string TraceTitleInstancePrefix    = "TrcTtlInstPrefix";
        public const string TraceTitleBandPrefix        = "TrcTtlBandPrefix";
        public const string TraceTitleCodePrefix        = "TrcTtlCodePrefix";
        public const string TraceTitleGatePrefix        = "TrcTtlGatePrefix";
        public const string TraceTitleSubcarrierPrefix  = "TrcTtlSubCarPrefix";

        public const string TraceTitleDataTypePrefix    = "TrcTtlDataTypPrefix";
        public const string TraceTitleDataType          = "TrcTtlDataType";

        public const string TraceTitlePrefix            = "TrcTtlPrefix";
        public const string TraceTitleSubframeSuffix    = "TrcTtlSubSuffix";
        public const string TraceTitleTimeslotSuffix    = "TrcTtlTsSuffix";
        public const string TraceTitleCompositeCarrierSuffix = "TrcTtlCompCarrSuffix";
        
        public const string DataDisabled        = "DataDisabled";
        public const string RequiredPoints      = "RequiredPoints";

        /// <summary>
        /// These values shorten Points to Pts, unlike RequiredPoints above, which keeps the full
        /// word.
        /// </summary>
        public const string RequiredDelayPoints = "RequiredDelayPts";
        public const string RequiredSettlePoints = "RequiredSettlePts";
    }

    #endregion

}
