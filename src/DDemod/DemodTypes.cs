/*
 * Defines the value sets a digital demodulation measurement uses for trace data, trace formats,
 * axis units and positions, marker shapes, filters, normalization, spectrum orientation and spread
 * codes. The types hold no logic. Most members carry a ScpiName command token, sometimes with a
 * ScpiNameAlias for a second spelling, and a display label through GuiName, EnumGuiName or both.
 * Some enums fix their integer values explicitly, and XScaleTimeUnit gives several names to one
 * value. Code that stores, casts or switches on these numbers must follow the values as written,
 * not the order of declaration.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
namespace BriroDor.Measurements.DDemod
{
    //TraceData trace enum types
    public enum TraceDataType
    {
        /// <summary>
        /// Members take implicit values in declaration order, from RawMainTime = 0 through NoData =
        /// 17. Adding a member anywhere but the end shifts every later number.
        /// </summary>
        [ScpiName("RMTime")]
        [GuiName("Raw Main Time")]
        RawMainTime,
        [ScpiName("STIMe")]
        [GuiName("Search Time")]
        SearchTime,
        [ScpiName("TIME")]
        [GuiName("Time")]
        Time,
        [ScpiName("SPECtrum")]
        [GuiName("Spectrum")]
        Spectrum,
        [ScpiName("MTIMe")]
        [GuiName("IQ Meas Time")]
        IqMeasTime,
        [ScpiName("RTIMe")]
        [GuiName("IQ Ref Time")]
        IqRefTime,
        /// <summary>
        /// The alias spells the same word with a different upper-case part (MSPEctrum against
        /// MSPectrum). It gives a second command spelling besides the ScpiName.
        /// </summary>
        [ScpiName("MSPEctrum"), ScpiNameAlias("MSPectrum")]
        [GuiName("IQ Meas Spectrum")]
        IqMeasSpectrum,
        [ScpiName("RSPEctrum"), ScpiNameAlias("RSPectrum")]
        [GuiName("IQ Ref Spectrum")]
        IqRefSpectrum,
        [ScpiName("EVTime")]
        [GuiName("Error Vector Time")]
        ErrorVectorTime,
        [ScpiName("EVSPectrum")]
        [GuiName("Error Vector Spectrum")]
        ErrorVectorSpectrum,
        [ScpiName("MERRor")]
        [GuiName("Mag Error")]
        IqMagError,
        [ScpiName("PERRor")]
        [GuiName("Phase Error")]
        IqPhaseError,
        [ScpiName("CHFResponse")]
        [GuiName("Ch Freq Response")]
        ChFreqResponse,
        [ScpiName("EQIResponse")]
        [GuiName("EQ Impulse Response")]
        EqImpulseResponse,
        /// <summary>
        /// The aliases here and on DemodBits are different words (DRESults, DBITs), not just
        /// recased forms of the ScpiName.
        /// </summary>
        [ScpiName("DEMResults"), ScpiNameAlias("DRESults")]
        [GuiName("Demod Results")]
        DemodResults,
        [ScpiName("DEMBits"), ScpiNameAlias("DBITs")]
        [GuiName("Demod Bits")]
        DemodBits,
        [ScpiName("DECResults")]
        [GuiName("Decode Results")]
        DecodeResults,
        /// <summary>
        /// NoData uses the command token NONE, the same token that TraceFormatType.None uses.
        /// </summary>
        [ScpiName("NONE")]
        [GuiName("No Data")]
        NoData,
    }

    /// <summary>
    /// None is 0, so a default-initialized TraceFormatType means no format. LogMagLin, the last
    /// member, is 13.
    /// </summary>
    public enum TraceFormatType
    {
        [ScpiName("NONE")]
        [GuiName("None")]
        None,
        [ScpiName("MLOG")]
        [GuiName("Log Mag")]
        LogMag,
        [ScpiName("MLINear")]
        [GuiName("Linear Mag")]
        LinMag,
        [ScpiName("REAL")]
        [GuiName("Real I")]
        Real,
        [ScpiName("IMAGinary")]
        [GuiName("Imaginary Q")]
        Imag,
        /// <summary>
        /// WrapPhase carries two display labels, the full "Wrap Phase" from GuiName and the shorter
        /// "Phase" from EnumGuiName. Which one appears depends on which attribute is read.
        /// </summary>
        [ScpiName("PHASe")]
        [GuiName("Wrap Phase")]
        [EnumGuiName("Phase")]
        WrapPhase,
        [ScpiName("UPHase")]
        [GuiName("Unwrap Phase")]
        UnwrapPhase,
        [ScpiName("VECTor")]
        [GuiName("IQ")]
        IQ,
        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Const,
        [ScpiName("IEYE")]
        [GuiName("I EYE")]
        EyeI,
        [ScpiName("QEYE")]
        [GuiName("Q EYE")]
        EyeQ,
        [ScpiName("TRELlis")]
        [GuiName("Trellis EYE")]
        Trellis,
        [ScpiName("GDELay")]
        [GuiName("Group Delay")]
        GroupDelay,
        [ScpiName("MLGLinear")]
        [GuiName("Log Mag Linear Unit")]
        LogMagLin,
    }

    /// <summary>
    /// Unlike most enums here, this one has EnumGuiName labels but no GuiName.
    /// </summary>
    public enum TraceTimeUnit
    {
        [ScpiName("SEC")]
        [EnumGuiName("Second")]
        Second,
        [ScpiName("SYMBol")]
        [EnumGuiName("Symbol")]
        Symbol
    }
    /// <summary>
    /// None is sent to the command interface as OFF, as SymbolShape.None is. Neither shape enum has
    /// display-name attributes.
    /// </summary>
    public enum StateShape
    {
        [ScpiName("OFF")]
        None,
        [ScpiName("CROSs")]
        Cross,
        [ScpiName("CIRCle")]
        Circle
    }

    public enum SymbolShape
    {
        [ScpiName("OFF")]
        None,
        [ScpiName("DOTS")]
        Dots,
        [ScpiName("BARS")]
        Bars,
    }

    /// <summary>
    /// Has display names only and no ScpiName, so it has no command token of its own.
    /// </summary>
    public enum YAxisScaleType
    {
        [EnumGuiName("IQ")]
        IQ,
        [EnumGuiName("Logarthmic")]
        Log,
        [EnumGuiName("Linear")]
        Lin
    };

    /// <summary>
    /// The values are set to 0, 5 and 10 rather than counting up, so Center is 5, not 1. Casting 1
    /// to this type gives a value that matches no member.
    /// </summary>
    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        [GuiName("Left")]
        [EnumGuiName("PositionLeft")]
        Left = 0,
        [ScpiName("CENTer")]
        [GuiName("Center")]
        [EnumGuiName("PositionCenter")]
        Center = 5,
        [ScpiName("RIGHt")]
        [GuiName("Right")]
        [EnumGuiName("PositionRight")]
        Right = 10,
    }

    public enum SelectedFilterType
    {
        /// <summary>
        /// Measurement Filter
        /// </summary>
        [ScpiName("MEAS")]
        [GuiName("Meas Filter")]
        [EnumGuiName("Meas Filter")]
        MeasFilter,
        /// <summary>
        /// Reference Filter
        /// </summary>
        [ScpiName("REF")]
        [GuiName("Ref Filter")]
        [EnumGuiName("Ref Filter")]
        RefFilter,
    }

    /// <summary>
    /// The values are explicit and leave gaps at 3, 6, 8 and 10, so any of those numbers cast to
    /// this type names no member. The highest defined value is ApcoPhase2RaisedCosine = 16.
    /// </summary>
    public enum RefFilterType
    {
        /// <summary>
        /// Rectangular Filter: Internally referred to as NONE.  Cannot be renamed to None due to file loading comptabilities
        /// </summary>
        [ScpiName("RECTangle")]
        [EnumGuiName("FilterTypeRectangular")]
        Rectangular = 0,
        /// <summary>
        /// Raised Cosine Filter
        /// </summary>
        [ScpiName("RCOSine")]
        [EnumGuiName("FilterTypeRaisedCosine")]
        RaisedCosine = 1,
        /// <summary>
        /// Root Cosine Filter
        /// </summary>
        [ScpiName("RRCosine")]
        [EnumGuiName("FilterTypeRootRaisedCosine")]
        RootRaisedCosine = 2,
        /// <summary>
        /// Gaussian Filter
        /// </summary>
        [ScpiName("GAUSsian")]
        [EnumGuiName("FilterTypeGaussian")]
        Gaussian = 4,
        /// <summary>
        /// User Defined
        /// </summary>
        [ScpiName("USER")]
        [EnumGuiName("CommonUserDefined")]
        UserDefined = 5,
        /// <summary>
        /// IS95 Baseband
        /// </summary>
        [ScpiName("IS95BB")]
        [EnumGuiName("FilterTypeIs95Baseband")]
        IS95Baseband = 7,
        /// <summary>
        /// From here on the values skip 10 between Edge (9) and HalfSine (11), then run from 11 to
        /// 16 without gaps.
        /// </summary>
        [ScpiName("EDGE")]
        [EnumGuiName("FilterTypeEdge")]
        Edge = 9,
        [ScpiName("HSINe")]
        [EnumGuiName("FilterTypeHalfSine")]
        HalfSine = 11,
        [ScpiName("F1REC")]
        [EnumGuiName("FilterTypeRectOneSymbolDuration")]
        RectangularOneSymbolDuration = 12,
        [ScpiName("F3RC")]
        [EnumGuiName("FilterTypeRcThreeSymbolDuration")]
        RaisedCosineThreeSymbolDuration = 13,
        [ScpiName("SOQPSKTG")]
        [EnumGuiName("FilterTypeSoqpskTg")]
        ShapedOffsetQpskTGIrig10604 = 14,
        [ScpiName("F4RC")]
        [EnumGuiName("FilterTypeRcFourSymbolDuration")]
        RaisedCosineFourSymbolDuration = 15,
        [ScpiName("APCOP2RC")]
        [EnumGuiName("FilterTypeRcApcoPhase2")]
        ApcoPhase2RaisedCosine = 16
    }

    public enum NormalizationReference
    {
        /// <summary>
        /// Magnitude of Constellation Maximum
        /// </summary>
        [ScpiName("CMAXimum")]
        [GuiName("Constellation Maximum")]
        [EnumGuiName("ConstellationMaximum")]
        ConstellationMaximum,
        /// <summary>
        /// Reference RMS
        /// </summary>
        [ScpiName("RRMS")]
        [GuiName("Reference RMS")]
        [EnumGuiName("ReferenceRms")]
        ReferenceRms
    };

    public enum SpectrumType
    {
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        [EnumGuiName("Normal")]
        Normal,
        [ScpiName("INVert")]
        [GuiName("Invert")]
        [EnumGuiName("Invert")]
        Invert
    }

    /// <summary>
    /// Second is 0 and Symbol is 1. The names declared below add no new values.
    /// </summary>
    public enum XScaleTimeUnit
    {
        Second,
        Symbol,
        // other names the scale code uses for the time (non-symbol) unit
        Time = Second,
        Seconds = Second,
        Meter = Second
    }

    /// <summary>
    /// Bits32 comes first, so it is 0 and the default value, and Bits16 is 1.
    /// </summary>
    public enum SpreadCodeType
    {
        [ScpiName("BITS32")]
        [GuiName("32-Bits")]
        [EnumGuiName("Bits32")]
        Bits32,
        [ScpiName("BITS16")]
        [GuiName("16-Bits")]
        [EnumGuiName("Bits16")]
        Bits16
    }
}
