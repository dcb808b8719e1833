/*
 * Defines the value sets a DTMB error vector measurement uses for x-scale, reference positions,
 * marker traces, limit results, accuracy, views and their window layouts, EVM reference and scale
 * type. The types hold no logic. Members with ScpiName and GuiName attributes have a command token
 * and a display label. Members without them, such as the window enums, ViewType's last three
 * members and EVMRefEnum.MEAS, have neither.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    public enum XScaleType
    {

        /// <summary>
        /// Does not apply for DTMB. It is the same as the frequency plot.
        /// </summary>
        [ScpiName("CARRier")]
        [GuiName("Carrier")]
        Carrier,

        [ScpiName("FREQuency")]
        [GuiName("Freq")]
        Freq,
    }

    /// <summary>
    /// Top, Center and Bottom are fixed at 0, 5 and 10, the same numbers XRefPosition uses for
    /// Left, Center and Right.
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

    /// <summary>
    /// Enumeration to record what type of error trace the marker points to
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar,

        [ScpiName("MVCarrier")]
        [GuiName("MER/EVM vs. C/F")]
        MERVsCarr,

        [ScpiName("SPECtrum")]
        [GuiName("Spectrum")]
        Spectrum,

        [ScpiName("AVCarrier")]
        [GuiName("Amptd vs. Carrier")]
        AmpVsCarr,

        [ScpiName("PVCarrier")]
        [GuiName("Phase vs. Carrier")]
        PhaseVsCarr,

        [ScpiName("GDVCarrier")]
        [GuiName("GD vs. Carrier")]
        GDVsCarr,

        [ScpiName("AVTime")]
        [GuiName("Amptd vs. Time")]
        AmpVsTime,

    }

    /// <summary>
    /// Fail is 0, so a field of this type left at its default reads as Fail, not NoTest.
    /// </summary>
    public enum LimitTestResult
    {
        Fail,
        Pass,
        NoTest
    }

    public enum AccuracyEnum
    {
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal,
        [ScpiName("HIGH")]
        [GuiName("High")]
        High,
        /// <summary>
        /// LOW has the same value as Normal (0) and the same command token. Once set, it cannot be
        /// told apart from Normal, and a switch with cases for both would have a duplicate case.
        /// </summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        LOW = Normal,
    }

    public enum VecConstlnEnum
    {

        [ScpiName("VCONstln")]
        [GuiName("Vec && Constln")]
        VecAndConstln,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln
    }

    /// <summary>
    /// Polar is fixed at 0 and the rest count up, which gives NumericResults = 5 and EqResp,
    /// Constellation and Error = 6, 7 and 8.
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

        [ScpiName("FLATness")]
        [GuiName("Flatness")]
        Flatness,

        [ScpiName("NRESults")]
        [GuiName("Numeric Results Summary")]
        NumericResults,

        // Views that only the "no result" status switch names; no command or display name is
        // given for them.
        EqResp,
        Constellation,
        Error,
    }

    public enum IqErrorQuadWindowTypeEnum
    {
        MERVsCarrier,
        Spectrum,
        IqConstell,
        PkMetrics
    }

    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpvsFreq,
        PhasevsFreq,
        GDvsFreq
    }

    public enum SpectralFlatnessWindowTypeEnum
    {
        SpectralFlatnessControl,
        SpectralFlatnessMetrics
    }

    public enum EVMRefEnum
    {
        [ScpiName("RMS")]
        [GuiName("RMS")]
        RMS,

        [ScpiName("MAX")]
        [GuiName("Max")]
        MAX,
        /// <summary>
        /// MEAS is 2 and, unlike RMS and MAX, has no command token or display label.
        /// </summary>
        MEAS,
    }

    public enum ScaleType
    {
        [ScpiName("MER")]
        [GuiName("MER")]
        MER,

        [ScpiName("EVM")]
        [GuiName("EVM")]
        EVM
    }

    /// <summary>
    /// Has the same values as DDemod's XRefPosition but no display labels. The two are separate
    /// types in different namespaces, so converting between them needs a cast.
    /// </summary>
    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        Left = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("RIGHt")]
        Right = 10,
    }
}
