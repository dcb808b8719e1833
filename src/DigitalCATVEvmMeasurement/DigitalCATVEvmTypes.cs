/*
 * Defines the value sets a digital CATV error vector measurement uses for y-scale, reference
 * positions, BER counting, views, windows, marker traces, EVM reference, interleave level and
 * measurement and reference filters. The types hold no logic. Most members carry a ScpiName
 * command token and a GuiName display label, while the filter enums carry only command tokens.
 * Several types share names with those of the DTMB measurement but are declared in this namespace,
 * so this measurement has its own copies.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public enum YScaleType
    {
        [ScpiName("MER")]
        [GuiName("MER")]
        MER,

        [ScpiName("EVM")]
        [GuiName("EVM")]
        EVM
    }

    /// <summary>
    /// The values are 0, 5 and 10, as in this file's XRefPosition, so a cast from 1 names no
    /// member.
    /// </summary>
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
        Bottom = 10,
    }

    public enum BERCountType
    {
        [ScpiName("BRS")]
        [GuiName("Before RS")]
        BeforeRS,

        [ScpiName("ARS")]
        [GuiName("After RS")]
        AfterRS
    }

    public enum VecConstlnEnum
    {
        [ScpiName("VCONstln")]
        [GuiName("Vec&&Constln")]
        VecAndConstln,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln
    }

    /// <summary>
    /// PeakTable is 6 and has no command token or display label.
    /// </summary>
    public enum ViewType
    {
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar = 0,

        [ScpiName("IQERror")]
        [GuiName("I/Q Error")]
        IQError,

        [ScpiName("FREQuency")]
        [GuiName("Freq Response")]
        FreqResponse,

        [ScpiName("IMPulse")]
        [GuiName("Impulse Response")]
        ImpulseResp,

        [ScpiName("BER")]
        [GuiName("BER")]
        BER,

        [ScpiName("NRESults")]
        [GuiName("Result Metrics")]
        NumericResults,

        PeakTable,
    }

    public enum IqErrorQuadWindowTypeEnum
    {
        EvmVsSymbol,
        MagErrVsSymbol,
        PhaseErrVsSymbol,
        Metrics
    }

    /// <summary>
    /// Enumeration to record what type of error trace the marker points to
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("POLar")]
        [GuiName("I/Q Polar")]
        Polar,

        [ScpiName("EVM")]
        [GuiName("EVM/MER")]
        EVM,

        [ScpiName("MERRor")]
        [GuiName("Mag Error")]
        MagError,

        [ScpiName("PERRor")]
        [GuiName("Phase Error")]
        PhaseError,

        [ScpiName("AVFReq")]
        [GuiName("Amptd vs. Freq")]
        AmpVsFreq,

        [ScpiName("PVFReq")]
        [GuiName("Phase vs. Freq")]
        PhaseVsFreq,

        [ScpiName("GDVFreq")]
        [GuiName("GD vs. Freq")]
        GDVsFreq,

        [ScpiName("AVTime")]
        [GuiName("Amptd vs. Time")]
        AmpVsTime,
    }

    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpVsFreq,
        PhaseVsFreq,
        GroupDelayVsFreq
    }

    /// <summary>
    /// RMS is 0 and so the default value. Unlike the DTMB EVMRefEnum, this one has no MEAS member.
    /// </summary>
    public enum enumEVMRef
    {
        [ScpiName("RMS")]
        [GuiName("RMS")]
        RMS,

        [ScpiName("MAX")]
        [GuiName("Max")]
        MAX
    }

    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        Left = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("RIGHt")]
        Right = 10,
    }

    /// <summary>
    /// Set explicitly to 0 and 1, the same numbers that implicit counting would give.
    /// </summary>
    public enum enumInterleaveLevel
    {
        [ScpiName("LEVel1")]
        [GuiName("Level 1")]
        Level1 = 0,

        [ScpiName("LEVel2")]
        [GuiName("Level 2")]
        Level2 = 1,
    }

    /// <summary>
    /// MeasFilterType and RefFilterType list the same members in the same order, so equal names
    /// have equal numbers (None = 0 through RaisedCosine = 8) and a numeric cast between them keeps
    /// the meaning. These numbers differ from DDemod's RefFilterType, where Rectangular is 0 and
    /// RaisedCosine is 1.
    /// </summary>
    public enum MeasFilterType
    {
        [ScpiName("NONE")]
        None,
        [ScpiName("RECTangle")]
        Rectangular,
        [ScpiName("RRCosine")]
        RootRaisedCosine,
        [ScpiName("GAUSsian")]
        Gaussian,
        [ScpiName("USER")]
        UserDefined,
        [ScpiName("LPASs")]
        LowPass,
        [ScpiName("IS95EQ")]
        Is95BaseEq,
        [ScpiName("EDGE")]
        Edge,
        [ScpiName("RCOSine")]
        RaisedCosine
    }

    /// <summary>
    /// Keep this in step with MeasFilterType. Adding or reordering a member in only one of the two
    /// breaks the name-for-number match.
    /// </summary>
    public enum RefFilterType
    {
        [ScpiName("NONE")]
        None,
        [ScpiName("RECTangle")]
        Rectangular,
        [ScpiName("RRCosine")]
        RootRaisedCosine,
        [ScpiName("GAUSsian")]
        Gaussian,
        [ScpiName("USER")]
        UserDefined,
        [ScpiName("LPASs")]
        LowPass,
        [ScpiName("IS95EQ")]
        Is95BaseEq,
        [ScpiName("EDGE")]
        Edge,
        [ScpiName("RCOSine")]
        RaisedCosine
    }
}
