/*
 * Defines the value sets for the CMMB EVM measurement: window kinds, views, scales, marker traces,
 * modulation and reference positions. Members with a ScpiName map to a command keyword, in SCPI's
 * mixed-case style where the capitals mark the short form. Members with a GuiName get a display
 * label. Several type names here also appear in other measurement namespaces with different
 * members or values, so each use must resolve to the namespace it means.
 */
using System.Windows.Forms;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    // this enum tells the various cmmbQuad windows which type it is
    public enum QuadWindowTypeEnum
    {
        MERVsCarrier,    // Plot of MER/EVM vs Carrier
        LCHConfig,       // special case for only LChData plot
        IqConstell,       // I/Q Constellation Plot
        Numeric,          // Numeric Results Display
    }

 
    
    /// <summary>
    /// Shares its name with the APD ViewType, so code that imports both namespaces must qualify the
    /// name.
    /// </summary>
    public enum ViewType
    {
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar = 0,
        [ScpiName("IQERr")]
        [GuiName("I/Q Error")]
        IQError = 1,
        [ScpiName("FREQuency")]
        [GuiName("Freq Response")]
        FreqResponse = 2,
        [ScpiName("IMPulse")]
        [GuiName("Impulse Response")]
        ImpulseResp = 3,
        [ScpiName("FLATness")]
        [GuiName("Flatness")]
        Flatness = 4,
        [ScpiName("MERTimeslot")]
        [GuiName("TS MER")]
        TSMER = 5,
        [ScpiName("NRESults")]
        [GuiName("Result Metrics")]
        NumericResults = 6,
        // Views that only the "no result" status switch names; no command or display name is
        // given for them.
        Spectrum = 7,
        AmpvsFreq = 8,
        PhasevsFreq = 9,
        GDvsFreq = 10,
        EVMvsCarrier = 11,
        MERvsCarrier = 12,
    }
    //========================================================================

    public enum ScaleType
    {
        [ScpiName("MER")]
        [GuiName("MER")]
        MER = 0,
        [ScpiName("EVM")]
        [GuiName("EVM")]
        EVM = 1,
    }
    /// <summary>
    /// These names match ViewType's AmpvsFreq, PhasevsFreq and GDvsFreq. Here they are 0 to 2,
    /// while ViewType has 8 to 10, so converting between the two types needs a mapping by name, not
    /// a cast.
    /// </summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpvsFreq,
        PhasevsFreq,
        GDvsFreq,
    }

    public enum SpectralFlatnessWindowTypeEnum
    {
        SpectralFlatnessControl,
        SpectralFlatnessMetrics,
    }
    //========================================================================
    public enum XScaleType
    {
        [ScpiName("CARRier")]
        [GuiName("Carrier")]
        Carrier = 0,
        [ScpiName("FREQuency")]
        [GuiName("Freq")]
        Freq = 1,
    }
    public enum XScaleTypeForCIR
    {
        [ScpiName("TIME")]
        [GuiName("Time")]
        Time = 0,
        [ScpiName("DISTance")]
        [GuiName("Distance")]
        Distance = 1,
    }
    //========================================================================
    public enum SpectrumEnum
    {
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal = 0,

        [ScpiName("INVert")]
        [GuiName("Invert")]
        Invert = 1,
    }
    //========================================================================
    public enum VecConstlnEnum
    {

        [ScpiName("VCONstln")]
        [GuiName("Vec && Constln")]
        VecAndConstln = 0,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector = 1,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln = 2,
    }
    //========================================================================
   
    public enum MarkerTrace
    {
        /// <summary>
        /// Values 0 to 5 run in declaration order. The CCDF and Rho MarkerTrace types use other
        /// members and numbers.
        /// </summary>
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
    }
    //========================================================================
    //CMMB subcarrier modulation options on the GUI dropdown
    public enum enumModType
    {
        /// <summary>
        /// Members have a GuiName but no ScpiName, so they have a screen label but no command
        /// keyword.
        /// </summary>
        [GuiName("BPSK")]
        BPSK = 0,
        [GuiName("QPSK")]
        QPSK = 1,
        [GuiName("16 QAM")]
        QAM16 = 2,
    
    }
    //========================================================================
    public enum LimitTestResult
    {
        Fail = 0,
        Pass = 1,
        NoTest = 2
    }

    //========================================================================
    //========================================================================
    public enum enumPLCHType
    {
        SLCH = 0,
        CLCH = 1
    }
    //========================================================================
    public enum EVMRefEnum
    {
        [ScpiName("RMS")]
        [GuiName("RMS")]
        RMS = 0,

        [ScpiName("MAX")]
        [GuiName("Max")]
        MAX = 1,
    }
    //========================================================================
    public enum FFTStartPosEnum
    {
        /// <summary>
        /// Each value equals the eighths in its name, from CP_0of8 = 0 to CP_8of8 = 8, which gives
        /// nine choices.
        /// </summary>
        CP_0of8 = 0,
        CP_1of8 = 1,
        CP_2of8 = 2,
        CP_3of8 = 3,
        CP_4of8 = 4,
        CP_5of8 = 5,
        CP_6of8 = 6,
        CP_7of8 = 7,
        CP_8of8 = 8,
    }
    //========================================================================

    public enum enumEVMMeasType
    {
        PLCH = 0,
        TimeSlot = 1,
        Frame = 2
    }

    // Orient Reference Position of the Screen
    public enum XRefPosition
    {
        /// <summary>
        /// Positions are 0, 5 and 10 rather than 0 to 2, so the value is not a list index. Center
        /// is 5.
        /// </summary>
        [ScpiName("LEFT")]
        Left = 0,
        [ScpiName("CENTer")]
        Center = 5,
        [ScpiName("RIGHt")]
        Right = 10
    }
    /// <summary>
    /// Uses the same 0, 5 and 10 numbering as XRefPosition, but also carries screen labels.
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
        Bottom = 10
    }
}
