using System;
using System.Collections.Generic;
using System.Diagnostics;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Enum for names of standards configuration in VSA
    /// These names correspond to names in VXI 11 Style Enum
    /// </summary>
    public enum Standards
    {
        /// <summary>
        /// Type NADC
        /// </summary>
        [ScpiName("NADC")]
        NADC,
        /// <summary>
        /// Type GSM
        /// </summary>
        [ScpiName("GSM")]
        GSM,
        /// <summary>
        /// Type DECT
        /// </summary>
        [ScpiName("DECT")]
        DECT,
        /// <summary>
        /// Type CdmaBts
        /// </summary>
        [ScpiName("CDMABTS")]
        CDMA_BASE,
        /// <summary>
        /// Type CdmaMs
        /// </summary>
        [ScpiName("CDMAMS")]
        CDMA_MOBILE,
        /// <summary>
        /// Type PDC
        /// </summary>
        [ScpiName("PDC")]
        PDC,
        /// <summary>
        /// Type PHS
        /// </summary>
        [ScpiName("PHS")]
        PHS,
        /// <summary>
        /// Type CDPD
        /// </summary>
        [ScpiName("CDPD")]
        CDPD,
        /// <summary>
        /// Type Tetra
        /// </summary>
        [ScpiName("TETRA")]
        TETRA,
        /// <summary>
        /// Type APCO
        /// </summary>
        [ScpiName("APCO")]
        APCO,
        /// <summary>
        /// Type ATSC 8 level 
        /// </summary>
        [ScpiName("DTV8")]
        DTV8,
        /// <summary>
        /// Type ATSC 16 level 
        /// </summary>
        [ScpiName("DTV16")]
        DTV16,
        /// <summary>
        /// Type DVB 16 APSK
        /// </summary>
        [ScpiName("DVB16")]
        DVB16,
        /// <summary>
        /// Type DVB 32 APSK
        /// </summary>
        [ScpiName("DVB32")]
        DVB32,
        /// <summary>
        /// Type DVB 64 QAM
        /// </summary>
        [ScpiName("DVB64")]
        DVB64,
        /// <summary>
        /// Type EDGE
        /// </summary>
        [ScpiName("EDGE")]
        EDGE,
        /// <summary>
        /// Type Bluetooth
        /// </summary>
        [ScpiName("BLUETOOTH")]
        Bluetooth,
        /// <summary>
        /// Type IEEE802.11B
        /// </summary>
        [ScpiName("WLAN11B")]
        IEEE80211b,
        /// <summary>
        /// Type HIPERLANLBR
        /// </summary>
        [ScpiName("HIPERLANLBR")]
        HIPERLANLBR,
        /// <summary>
        /// Type HIPERLANHBR
        /// </summary>
        [ScpiName("HIPERLANHBR")]
        HIPERLANHBR,
        /// <summary>
        /// Type WCDMA - 3GPP
        /// </summary>
        [ScpiName("WCDMA")]
        WCDMA,
        /// <summary>
        /// Type VDL3
        /// </summary>
        [ScpiName("VDL3")]
        VDL3,
        /// <summary>
        /// Type ZigBee868 (IEEE 802.15.4 in 868 MHz)
        /// </summary>
        [ScpiName("ZIGBEE868")]
        ZigBee868,
        /// <summary>
        /// Type ZigBee915 (IEEE 802.15.4 in 915 MHz)
        /// </summary>
        [ScpiName("ZIGBEE915")]
        ZigBee915,
        /// <summary>
        /// Type ZigBee2450 (IEEE 802.15.4 in 2.4 GHz)
        /// </summary>
        [ScpiName("ZIGBEE2450")]
        ZigBee2450,
        /// <summary>
        /// Type DVB 16 APSK FEC 2/3
        /// </summary>
        [ScpiName("DVB16APSK23")]
        DVB16APSK_2_3,
        /// <summary>
        /// Type DVB 16 APSK FEC 3/4
        /// </summary>
        [ScpiName("DVB16APSK34")]
        DVB16APSK_3_4,
        /// <summary>
        /// Type DVB 16 APSK FEC 4/5
        /// </summary>
        [ScpiName("DVB16APSK45")]
        DVB16APSK_4_5,
        /// <summary>
        /// Type DVB 16 APSK FEC 5/6
        /// </summary>
        [ScpiName("DVB16APSK56")]
        DVB16APSK_5_6,
        /// <summary>
        /// Type DVB 16 APSK FEC 8/9
        /// </summary>
        [ScpiName("DVB16APSK89")]
        DVB16APSK_8_9,
        /// <summary>
        /// Type DVB 16 APSK FEC 9/10
        /// </summary>
        [ScpiName("DVB16APSK910")]
        DVB16APSK_9_10,
        /// <summary>
        /// Type DVB 32 APSK FEC 3/4
        /// </summary>
        [ScpiName("DVB32APSK34")]
        DVB32APSK_3_4,
        /// <summary>
        /// Type DVB 32 APSK FEC 4/5
        /// </summary>
        [ScpiName("DVB32APSK45")]
        DVB32APSK_4_5,
        /// <summary>
        /// Type DVB 32 APSK FEC 5/6
        /// </summary>
        [ScpiName("DVB32APSK56")]
        DVB32APSK_5_6,
        /// <summary>
        /// Type DVB 32 APSK FEC 8/9
        /// </summary>
        [ScpiName("DVB32APSK89")]
        DVB32APSK_8_9,
        /// <summary>
        /// Type DVB 32 APSK FEC 9/10
        /// </summary>
        [ScpiName("DVB32APSK910")]
        DVB32APSK_9_10,
        /// <summary>
        /// Type DVB 128 QAM
        /// </summary>
        [ScpiName("DVB128")]
        DVB128,
        /// <summary>
        /// Type DVB 256 QAM
        /// </summary>
        [ScpiName("DVB256")]
        DVB256,
        /// <summary>
        /// Type MIL-STD-188-110B 75 Baud CPM
        /// </summary>
        [ScpiName("MILSTDCPM")]
        MILSTDCPM,
        /// <summary>
        /// Type CPM with modulation index = 0.715
        /// </summary>
        [ScpiName("HCPM")]
        HCPM,
        /// <summary>
        /// Type QPSK Variable Symbol Rate
        /// </summary>
        [ScpiName("HDQPSK")]
        HDQPSK,
        /// <summary>
        /// Type Shaped Offset QPSK - Test Gold
        /// </summary>
        [ScpiName("SOQPSKTG")]
        SOQPSKTG = 46,
        /// <summary>
        /// Wi-SUN 2-FSK 50 kbps (index = 1)
        /// </summary>
        [ScpiName("WS2F50K1")]
        Wisun2Fsk50KbpsIndexOne,
        /// <summary>
        /// Wi-SUN 2-FSK 100 kbps (index = 1)
        /// </summary>
        [ScpiName("WS2F100K1")]
        Wisun2Fsk100KbpsIndexOne,
        /// <summary>
        /// Wi-SUN 2-FSK 100 kbps (index = 0.5)
        /// </summary>
        [ScpiName("WS2F100K05")]
        Wisun2Fsk100KbpsIndexOneHalf,
        /// <summary>
        /// Wi-SUN 2-FSK 150 kbps (index = 0.5)
        /// </summary>
        [ScpiName("WS2F150K05")]
        Wisun2Fsk150KbpsIndexOneHalf,
        /// <summary>
        /// Wi-SUN 2-FSK 200 kbps (index = 1)
        /// </summary>
        [ScpiName("WS2F200K1")]
        Wisun2Fsk200KbpsIndexOne,
        /// <summary>
        /// Wi-SUN 2-FSK 200 kbps (index = 0.5)
        /// </summary>
        [ScpiName("WS2F200K05")]
        Wisun2Fsk200KbpsIndexOneHalf,
        /// <summary>
        /// Wi-SUN 2-FSK 300 kbps (index = 0.5)
        /// </summary>
        [ScpiName("WS2F300K05")]
        Wisun2Fsk300KbpsIndexOneHalf
    }

    /// <summary>
    /// Trace State Shape
    /// </summary>
    public enum StateShape
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("OFF")]
        None = 0,
        /// <summary>
        /// Cross
        /// </summary>
        [ScpiName("CROSs")]
        Cross,
        /// <summary>
        /// Circle
        /// </summary>
        [ScpiName("CIRCle")]
        Circle,
    }

    /// <summary>
    /// Summary 
    /// Type
    /// </summary>
    public enum SummaryType
    {
        /// <summary>
        /// Unknown summary type
        /// </summary>
        Unknown,
        /// <summary>
        /// OBW Summary Table
        /// </summary>
        Obw,
        /// <summary>
        /// Acp Summary
        /// </summary>
        Acp
    }

    /// <summary>
    /// Trace Symbol Shape
    /// </summary>
    public enum SymbolShape
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("OFF")]
        None = 0,
        /// <summary>
        /// Dots
        /// </summary>
        [ScpiName("DOTS")]
        Dots,
        /// <summary>
        /// Bars
        /// </summary>
        [ScpiName("BARS")]
        Bars
    }

    /// <summary>
    /// Table Format
    /// </summary>
    public enum TableFormat
    {
        /// <summary>
        /// Binary
        /// </summary>
        [ScpiName("BINary")]
        Binary = 0,
        /// <summary>
        /// Hexadecimal
        /// </summary>
        [ScpiName("HEXadecimal")]
        Hexadecimal,
        /// <summary>
        /// Decimal
        /// </summary>
        [ScpiName("DECimal")]
        Decimal
    }

    /// <summary>
    /// Table Type
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// Unknown Table
        /// </summary>
        Unknown,
        /// <summary>
        /// 'Summary'
        /// </summary>
        Summary,
        /// <summary>
        /// 'Occupied Bandwidth'
        /// </summary>
        Obw,
        /// <summary>
        /// 'Adjacent Channel Power'
        /// </summary>
        Acp,
        /// <summary>
        /// 'OBW and ACP'
        /// </summary>
        Obw_Acp
    }

    /// <summary>
    /// Demodulated Time Type
    /// </summary>
    public enum TimeUnit
    {
        /// <summary>
        /// Seconds (s)
        /// </summary>
        [ScpiName("SECond")]
        Second = 0,
        /// <summary>
        /// Symbols
        /// </summary>
        [ScpiName("SYMBol")]
        Symbol
    }

    /// <summary>
    /// Led colors for Trace
    /// </summary>
    public enum TraceLed
    {
        /// <summary>
        /// Yellow
        /// </summary>
        Corrected = 32,
        /// <summary>
        /// No LED lit
        /// </summary>
        ledBitOff = 0,
        /// <summary>
        /// Yellow, the same bit as Corrected
        /// </summary>
        ledBitWarning = Corrected,
    }

    /// <summary>
    /// Traces
    /// </summary>
    public static class TraceLedReasons
    {
        /// <summary>
        /// Reason: Inconsistent Data
        /// </summary>
        public const string DATA_QUEST = "Trace data is inconsistent with user change.";

        /// <summary>
        /// Reason: New Bebop deals with signal absence now
        /// </summary>
        public const string No_Data_Bebop = "Measurement interval does not contain any valid signal, so no data to display";

        /// <summary>
        /// Reason: New Bebop deals with CC not available
        /// </summary>
        public const string No_Data_CCNotAvailable = "This component carrier is not available, so no data to display";

        /// <summary>
        /// Reason: No Acp Computed
        /// </summary>
        public const string No_Data_Acp = "ACP not enabled or not valid for Trace";

        /// <summary>
        /// Reason: No Obw computed
        /// </summary>
        public const string No_Data_Obw = "ACP not enabled or not valid for Trace";
    }

    /// <summary>
    /// Trigger Holdoff Type
    /// </summary>
    public enum TriggerHoldoffType
    {
        /// <summary>
        /// Conventional
        /// </summary>
        [ScpiName("CONVentional")]
        Conventional = 0,
        /// <summary>
        /// Holdoff below the level
        /// </summary>
        [ScpiName("BELow")]
        Below,
        /// <summary>
        /// Holdoff above the level
        /// </summary>
        [ScpiName("ABOVe")]
        Above
    }

    /// <summary>
    /// Trigger Slope Type
    /// </summary>
    public enum TriggerSlopeType
    {
        /// <summary>
        /// Edge of Negative slope
        /// </summary>
        [ScpiName("NEGative")]
        Negative = 0,
        /// <summary>
        /// Edge of Positive slope
        /// </summary>
        [ScpiName("POSitive")]
        Positive
    }

    /// <summary>
    /// Trigger Style
    /// </summary>
    public enum TriggerStyle
    {
        /// <summary>
        /// Free Run
        /// </summary>
        [ScpiName("IMMediate")]
        Free = 0,
        /// <summary>
        /// Channel Power
        /// </summary>
        [ScpiName("CHAN")]
        Channel,
        /// <summary>
        /// Video
        /// </summary>
        [ScpiName("VIDeo")]
        Magnitude,
        /// <summary>
        /// External Port1
        /// </summary>
        [ScpiName("EXTernal1")]
        External1,
        /// <summary>
        /// Protocol Synchronization Event
        /// </summary>
        [ScpiName("PRTEvent")]
        ProtocolEvt,
        /// <summary>
        /// Protocol Channel detected
        /// </summary>
        [ScpiName("PRTChandet")]
        ProtChanDet,
        /// <summary>
        /// Protocol Frame Aligned Event
        /// </summary>
        [ScpiName("PRTFrame")]
        ProtFrameAligned
    }

    /// <summary>
    /// Vector View Presets
    /// </summary>
    public enum VectorViewPresets
    {
        /// <summary>
        /// Spectrum Time
        /// </summary>
        [ScpiName("SPECtrum")]
        SpectrumTime = 0,
        /// <summary>
        /// Statistics
        /// </summary>
        [ScpiName("STATistics")]
        Statistics
    }

    /// <summary>
    /// View select in VSA Software tool
    /// </summary>
    public enum ViewSelectEx
    {
        /// <summary>
        /// Summary View
        /// </summary>
        [ScpiName("MLISt")]
        [GuiName("Summary")]
        Summary = 0,
        /// <summary>
        /// Parameter View
        /// </summary>
        [ScpiName("PARameter")]
        [GuiName("Parameter")]
        Parameter = 1,
        /// <summary>
        /// Result View
        /// </summary>
        [ScpiName("RESult")]
        [GuiName("Result")]
        Result = 2,
        /// <summary>
        /// Normal Trace View
        /// </summary>
        [ScpiName("TRACe")]
        [GuiName("Trace")]
        Trace = 3
    }

    /// <summary>
    /// EXM Select
    /// </summary>
    public enum VsaExmSelectionType
    {
        /// <summary>
        /// Members up to UsbWMultiBand take implicit values counting up from zero, so this member
        /// is 0 and UsbWMultiBand is 39. Inserting, removing or reordering any of them renumbers
        /// every member after it, which changes any stored or exchanged integer for those options.
        /// </summary>
        A11970,
        UsbV,
        UsbVExt,
        UsbW,
        UsbCoax,
        Custom,
        /// <summary>
        /// This is 6, the first of the four 11970 entries after the USB and Custom members. It is
        /// not adjacent to A11970.
        /// </summary>
        Q11970,
        V11970,
        U11970,
        W11970,
        /// <summary>
        /// The single-band members run from ABand at 10 through YBand at 21. Extended follows at
        /// 22.
        /// </summary>
        ABand,
        DBand,
        EBand,
        FBand,
        GBand,
        KBand,
        JBand,
        QBand,
        VBand,
        UBand,
        WBand,
        YBand,
        Extended,
        /// <summary>
        /// The doubler members run from DBandDoubler at 23 through ExtendedDoubler at 32. Their
        /// order differs from the single-band order above: JBand and KBand appear as KBand then
        /// JBand there, but as JBandDoubler then KBandDoubler here.
        /// </summary>
        DBandDoubler,
        FBandDoubler,
        GBandDoubler,
        JBandDoubler,
        KBandDoubler,
        QBandDoubler,
        VBandDoubler,
        WBandDoubler,
        YBandDoubler,
        ExtendedDoubler,
        /// <summary>
        /// The multi-band and later USB members continue the implicit count. AMultiBand is 33, UsbE
        /// is 36 and UsbWMultiBand is 39.
        /// </summary>
        AMultiBand,
        EMultiBand,
        UMultiBand,
        UsbE,
        UsbEMultiBand,
        UsbVMultiBand,
        UsbWMultiBand,
        /// <summary>
        /// The explicit 42 fixes this member's value regardless of how many members come before it,
        /// so no implicit member uses 40 or 41. If more than two members are added above this line,
        /// the implicit count would reach 42 and collide with this value.
        /// </summary>
        A11970Compat = 42,
        /// <summary>
        /// Implicit numbering resumes from the explicit value, so this is 43 and V11970Compat is
        /// 44.
        /// </summary>
        Q11970Compat,
        V11970Compat,
    }

    /// <summary>
    /// VSA IF Path mode
    /// </summary>
    public enum VsaIFPathMode
    {
        /// <summary>
        /// 10 MHz
        /// </summary>
        [ScpiName("B10M")]
        [GuiName("10 MHz")]
        B10M,
        /// <summary>
        /// 25 MHz
        /// </summary>
        [ScpiName("B25M")]
        [GuiName("25 MHz")]
        B25M,
        /// <summary>
        /// 40 MHz
        /// </summary>
        [ScpiName("B40M")]
        [GuiName("40 MHz")]
        B40M,
        /// <summary>
        /// 140 MHz
        /// </summary>
        [ScpiName("B140M")]
        [GuiName("140 MHz")]
        B140M,
        /// <summary>
        /// 160 MHz
        /// </summary>
        [ScpiName("B160M")]
        [GuiName("160 MHz")]
        B160M,
        /// <summary>
        /// 255 MHz
        /// </summary>
        [ScpiName("B255M")]
        [GuiName("255 MHz")]
        B255M,
        /// <summary>
        /// 85 MHz
        /// </summary>
        [ScpiName("B85M")]
        [GuiName("85 MHz")]
        B85M,
        /// <summary>
        /// 125 MHz
        /// </summary>
        [ScpiName("B125M")]
        [GuiName("125 MHz")]
        B125M
    }

    /// <summary>
    /// IF Types
    /// </summary>
    public enum VsaIFType
    {
        /// <summary>
        /// Automatically choose based upon span
        /// </summary>
        Auto,
        /// <summary>
        /// DC 10Mhz IF path
        /// </summary>
        DIF10MHz,
        /// <summary>
        /// IF Path Narrow
        /// </summary>
        Narrow,
        /// <summary>
        /// If Path Medium
        /// </summary>
        Medium,
        /// <summary>
        /// IF Path Wide
        /// </summary>
        Wide,
        /// <summary>
        /// IF: Wide Extended
        /// </summary>
        WideExtend
    }

    /// <summary>
    /// Widen Carrier configurations
    /// </summary>
    public enum WidenCarrierConfig
    {
        /// <summary>
        /// Inner 25 kHz
        /// </summary>
        [ScpiName("I25")]
        W25kHz,
        /// <summary>
        /// Inner 50 kHz
        /// </summary>
        [ScpiName("I50")]
        W50kHz,
        /// <summary>
        /// Outer 50 kHz
        /// </summary>
        [ScpiName("O50")]
        W50kHzOuter,
        /// <summary>
        /// Inner 75 kHz
        /// </summary>
        [ScpiName("I75")]
        W75kHz,
        /// <summary>
        /// Inner 100 kHz
        /// </summary>
        [ScpiName("I100")]
        W100kHz
    }

    /// <summary>
    /// X Reference Position
    /// </summary>
    public enum XReferencePos
    {
        /// <summary>
        /// X Reference: Left
        /// </summary>
        [ScpiName("LEFT")]
        Left,
        /// <summary>
        /// X Reference: Center
        /// </summary>
        [ScpiName("CENTer")]
        Center,
        /// <summary>
        /// X Reference: Right
        /// </summary>
        [ScpiName("RIGHt")]
        Right
    }

    /// <summary>
    /// YCoordinateType - Y Aix parameter
    /// </summary>
    public enum YCoordinateType
    {
        /// <summary>
        /// Magnitude in dB 
        /// </summary>
        [ScpiName("MLOG")]
        [GuiName("Log Mag")]
        LogMag,
        /// <summary>
        /// Magnitude in linear scale
        /// </summary>
        [ScpiName("MLINear")]
        [GuiName("Linear Mag")]
        LinMag,
        /// <summary>
        /// Real component of complex tata
        /// </summary>
        [ScpiName("REAL")]
        [GuiName("Real I")]
        Real,
        /// <summary>
        /// Imaginary component of complex data
        /// </summary>
        [ScpiName("IMAGinary")]
        [GuiName("Imaginary Q")]
        Imag,
        /// <summary>
        /// Wrap phase
        /// </summary>
        [ScpiName("PHASe")]
        [GuiName("Wrap Phase")]
        WrapPhase,
        /// <summary>
        /// Unwrap phase
        /// </summary>
        [ScpiName("UPHase")]
        [GuiName("Unwrap Phase")]
        UnwrapPhase,
        /// <summary>
        /// Polar coordinate format
        /// </summary>
        [ScpiName("VECTor")]
        [GuiName("IQ")]
        IQ,
        /// <summary>
        /// Constellation trace
        /// </summary>
        [ScpiName("CONS")]
        [GuiName("Constellation")]
        Const,
        /// <summary>
        /// Imaginary/Q eye
        /// </summary>
        [ScpiName("QEYE")]
        [GuiName("Q EYE")]
        EyeQ,
        /// <summary>
        /// Real/I Eye
        /// </summary>
        [ScpiName("IEYE")]
        [GuiName("I EYE")]
        EyeI,
        /// <summary>
        /// Trellis Diagram
        /// </summary>
        [ScpiName("TRELlis")]
        [GuiName("Trellis EYE")]
        Trellis,
        /// <summary>
        /// Group delay
        /// </summary>
        [ScpiName("GDELay")]
        [GuiName("Group Delay")]
        GroupDelay,
        /// <summary>
        /// Log M in Linear Unit
        /// </summary>
        [ScpiName("MLGLinear")]
        [GuiName("Log Mag Linear Unit")]
        LogMagLin,
        ComplexVectY,
        ImagVsRealXY,
        EyeDiagramI,
        EyeDiagramQ,
        EyeDiagramI_and_Q,
        ScrambleState,
        PointByPointSymbolSummary,
        Spectrogram
    }

    /// <summary>
    /// Y Reference Position
    /// </summary>
    public enum YReferencePos
    {
        /// <summary>
        /// Y Reference at Top
        /// </summary>
        [ScpiName("TOP")]
        Top,
        /// <summary>
        /// Y Reference at Center
        /// </summary>
        [ScpiName("CENTer")]
        Center,
        /// <summary>
        /// Y Reference at Bottom
        /// </summary>
        [ScpiName("BOTTom")]
        Bottom
    }

    /// <summary>
    /// YUnitType - y-axis unit type
    /// </summary>
    public enum YUnitType
    {
        ///<summary>
        /// 'Auto'
        ///</summary>
        [ScpiName("AUTO")]
        Auto,
        ///<summary>
        /// 'Peak'
        ///</summary>
        [ScpiName("PEAK")]
        Peak, 
        ///<summary>
        /// 'RMS'
        ///</summary>
        [ScpiName("RMS")]
        Rms,
        ///<summary>
        /// 'Power'
        ///</summary>
        [ScpiName("POWer")]
        Power,
        ///<summary>
        /// 'mV'
        ///</summary>
        [ScpiName("MRMS")]
        MilliRms
    }

    // NOTE: This is dependent upon PSA hardware

    /// <summary>
    /// Enum for internal PSA LNA Mode.
    /// </summary>
    public enum uWPathControlType : short
    {
        /// <summary>
        /// Standard Path
        /// </summary>
        Std=0,
        /// <summary>
        /// Low Noise Path
        /// </summary>
        LowNoise,
        /// <summary>
        /// Low Loss Path
        /// </summary>
        PreselBypass,
        /// <summary>
        /// High Band Low Loss
        /// </summary>
        FullBypass
    }
}

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Wlan List Sequencer Radio Standard Type
    /// </summary>
    public enum WlanListSequencerRadioStandard
    {
        /// <summary>
        /// IEEE802.11 a/g
        /// </summary>
        [GuiName("802.11a/g")]
        [ScpiName("AG")]
        Ieee802_11ag = 9,

        /// <summary>
        /// IEEE802.11 b/g
        /// </summary>
        [ScpiName("BG")]
        [GuiName("802.11b/g")]
        Ieee802_11bg = 10,

        /// <summary>
        /// DSSS-OFDM transmission
        /// </summary>
        [GuiName("DSSS-OFDM")]
        [ScpiName("GDO")]
        Ieee802_DSSSOFDM = 11,

        /// <summary>
        /// IEEE802.11n 20MHz bandwidth
        /// </summary>
        [ScpiName("N20")]
        [GuiName("802.11n/20M")]
        Ieee802_11n20M = 12,

        /// <summary>
        /// IEEE802.11n 40MHz bandwidth
        /// </summary>
        [GuiName("802.11n/40M")]
        [ScpiName("N40")]
        Ieee802_11n40M = 13,

        /// <summary>
        /// IEEE802.11ac 20MHz bandwidth
        /// </summary>
        [ScpiName("AC20")]
        [GuiName("802.11ac/20M")]
        Ieee802_11ac20M = 14,

        /// <summary>
        /// IEEE802.11ac 40MHz bandwidth
        /// </summary>
        [ScpiName("AC40")]
        [GuiName("802.11ac/40M")]
        Ieee802_11ac40M = 15,
    }
}
