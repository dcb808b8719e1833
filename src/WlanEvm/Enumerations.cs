/*
 * Declares the value sets used for measurement settings, decoded signal formats, result views,
 * marker traces and limit checks, and holds no logic. Many members carry ScpiName attributes with
 * command mnemonic text and GuiName or EnumGuiName attributes with display labels, and nothing
 * here reads them. The integer values matter. Some enums pin explicit numbers, while others are
 * numbered by position and end in Unknown or Num members, so inserting or reordering members
 * renumbers everything after them.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Enumeration ModFormat
    /// </summary>
    public enum ModFormatType
    {
        /// <summary>
        /// Numbering starts at 1, so BPSK is 2 and each member after it counts up by one, ending
        /// with Unknown at 17. No member has the value 0, so default(ModFormatType) holds 0, which
        /// matches no name.
        /// </summary>
        [ScpiName("AUTO")]
        AUTO = 1,
        [ScpiName("BPSK")]
        BPSK,        // 802.11n 4, 11a  6:9, legacy 802.11a 6:9 rates
        [ScpiName("QPSK")]
        QPSK,        // 802.11n 4, 11a 12:18, legacy 802.11a 12:18 rates
        [ScpiName("QAM16")]
        QAM16,       // 802.11n 4, 11a 24:36, legacy 802.11a 24:36 rates
        [ScpiName("QAM64")]
        QAM64,       // 802.11n 4, 11a 48:54, legacy 802.11a 48:54 rates, 11n 54
        [ScpiName("QAM256")]
        QAM256,
        [ScpiName("QAM1024")]
        QAM1024,     // 802.11ax 20/40
        [ScpiName("SIG")]
        SIG,         // L-SIG field
        /// <summary>
        /// The member name and its ScpiName text differ here: the member is BAKER1 but its mnemonic
        /// is DSSS1. Lookups by mnemonic must therefore use the attribute text. The same holds for
        /// CCK5_5 and PBCC5_5, whose texts drop the underscore.
        /// </summary>
        [ScpiName("DSSS1")]
        BAKER1,      // 802.11b 1 Mb/s
        [ScpiName("DSSS2")]
        BAKER2,      // 802.11b 2 Mb/s
        [ScpiName("CCK55")]
        CCK5_5,      // 802.11b 5.5 Mb/s
        [ScpiName("CCK11")]
        CCK11,       // 802.11b 11 Mb/s
        [ScpiName("PBCC55")]
        PBCC5_5,     // 802.11g 5.5 Mb/s
        [ScpiName("PBCC11")]
        PBCC11,      // 802.11g 11 Mb/s
        [ScpiName("PBCC22")]
        PBCC22,      // 802.11g/j 22 Mb/s
        [ScpiName("PBCC33")]
        PBCC33,      // 802.11g/j 33 Mb/s
        [ScpiName("Unknown")]
        Unknown
    }

    public enum SyncTraininType
    {
        /// <summary>
        /// Mnemonics are written in mixed case. By SCPI convention the uppercase letters form the
        /// short form, so SHORt stands for both SHOR and SHORT.
        /// </summary>
        [ScpiName("SHORt")]
        SHORT,
        [ScpiName("LONG")]
        LONG,
    }

    public enum MeasFilterType
    {
        /// <summary>
        /// NONE is 0 and so is the default. RRC maps to the mnemonic RRCosine.
        /// </summary>
        [ScpiName("NONE")]
        NONE,
        [ScpiName("RRCosine")]
        RRC,
    }

    public enum VhtBWType
    {
        /// <summary>
        /// Only display labels are attached here, with no mnemonics. Values run from Bw20 at 0 to
        /// Unknown at 4.
        /// </summary>
        [GuiName("20MHz")]
        Bw20,
        [GuiName("40MHz")]
        BW40,
        [GuiName("80MHz")]
        BW80,
        [GuiName("160MHz")]
        BW160,
        [GuiName("Unknown")]
        Unknown
    };

    public enum SegmentType
    {
        /// <summary>
        /// Each member carries three attributes. ScpiName is written with its full namespace to
        /// name the Keysight.Ccl.Api.UI type explicitly.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("SEGM1"), GuiName("Segm1"), EnumGuiName(UIUsage.All, "Segment1")]
        SEGM1,  //"80+80MHz" The test mode is under "80+80MHz" or the  data segment is 80MHz.
        [Keysight.Ccl.Api.UI.ScpiName("SEGM2"), GuiName("Segm2"), EnumGuiName(UIUsage.All, "Segment2")]
        SEGM2,   //"160MHz" The test mode is under "160MHz" or the  data segment is 160MHz.
    }

    public enum SubCarStd11n
    {
        /// <summary>
        /// No attributes are attached, so these members are known only by name and position:
        /// SubcarStd80211a is 0 and SubcarStdUnknow is 12.
        /// </summary>
        SubcarStd80211a,
        SubcarStd80211n20L,
        SubcarStd80211n20HT,
        SubcarStd80211n40D,
        SubcarStd80211n40HT,
        SubcarStd80211ac80D,
        SubcarStd80211ac80VHT,
        SubcarStd80211ac160D,
        SubcarStd80211ac160VHT,
        SubcarStd80211ax40Sig,
        SubcarStd80211ax80Sig,
        SubcarStd80211ax160Sig,
        SubcarStdUnknow,
        /// <summary>
        /// SubcarStdNum is 13, the number of members declared before it. A member added below it
        /// would break that equality.
        /// </summary>
        SubcarStdNum,
    }

    public enum SubCarStd11ah
    {
        /// <summary>
        /// Blank lines group the members by base width, but values still run consecutively. For
        /// example, SubcarStd2M is 1, SubcarStd4M is 4, SubcarStd8M is 8, SubcarStd16M is 12 and
        /// SubcarStdUnknow is 16, so an insertion shifts every later value.
        /// </summary>
        SubcarStd1M,
        SubcarStd2M,
        SubcarStd2M_D1M,
        SubcarStd2M_Sig,

        SubcarStd4M,
        SubcarStd4M_D1M,
        SubcarStd4M_D2M,
        SubcarStd4M_Sig,

        SubcarStd8M,
        SubcarStd8M_D1M,
        SubcarStd8M_D2M,
        SubcarStd8M_Sig,

        SubcarStd16M,
        SubcarStd16M_D1M,
        SubcarStd16M_D2M,
        SubcarStd16M_Sig,
        SubcarStdUnknow,
    }

    public enum SubCarrier    // used to define how many subcarriers to display errors for - All, Pilot,or Single
    {
        [GuiName("All"), ScpiName("ALL")]
        ALL,
        [GuiName("Single"), ScpiName("SINGle")]
        SINGLE,
        [GuiName("Pilot"), ScpiName("PILOt")]
        PILOT
    }

    public enum SpectrumType
    {
        /// <summary>
        /// INVERT is declared first and so has the value 0. That makes it, not NORMAL, the default
        /// of an uninitialised SpectrumType.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("INVert"), EnumGuiName(UIUsage.All, "Invert")]
        INVERT,
        [Keysight.Ccl.Api.UI.ScpiName("NORMal"), EnumGuiName(UIUsage.All, "Normal")]
        NORMAL
    }

    public enum StdModeEnum
    {
        StdModeNonHT,
        StdModeHT_MM,
        StdModeHT_GF,
        StdModeVHT,
        StdModeHE_SU,
        StdModeHE_MU,
        StdModeHE_EXT,
        StdModeHE_TRIG_BASED,
        StdModeUnknown,
        /// <summary>
        /// StdModeNum is 9, the count of the members before it, including StdModeUnknown.
        /// </summary>
        StdModeNum,
    }

    public enum ResultData
    {
        /// <summary>
        /// Values are explicit and contiguous from 1 to 22, so no member is 0. Moving lines keeps
        /// the values, but a new member needs an unused number.
        /// </summary>
        [GuiName("IQ Polar Metrics")]
        IqPolarMetrics = 1,
        [GuiName("IQ Measured Polar")]
        IqPolar = 2,
        [GuiName("Mag Error")]
        MagError = 3,
        [GuiName("IQ Phase Error")]
        PhaseError = 4,
        [GuiName("EVM VS Chip")]
        EvmVsChip = 5,
        [GuiName("IQ Error Numeric Results")]
        IqErrorNumericResults = 6,
        [GuiName("EVM vs. Symbol")]
        EvmVsSymbol = 7,
        [GuiName("EVM vs. Carrier")]
        EvmVsCarrier = 8,
        [GuiName("OFDM EVM Numeric Results")]
        OFDMEvmNumericResults = 9,
        [GuiName("Demod Bits")]
        DemodBits = 10,
        [GuiName("Numeric Results")]
        NumericResults = 11,
        [GuiName("Burst Info Content")]
        BurstInfoContent = 12,
        [GuiName("OFDM HT-Sig & L-Sig Info")]
        SignalInfo = 13,
        [GuiName("Preamble Freq Error vs. Time")]
        PreambleFreqError = 14,
        [GuiName("IQ Gain Imbalance vs. Carrier")]
        IqGainImbalance = 15,
        [GuiName("IQ Quadrature Skew vs. Carrier")]
        IqQuadratureSkew = 16,
        [GuiName("User Information Summary")]
        UserInformationSummary = 17,
        [GuiName("SIG-B User Field")]
        SigBUserField = 18,
        [GuiName("SIG-B Common Field")]
        SigBCommonField = 19,
        [GuiName("Unused Tone Error Trace")]
        UnusedToneErrorTrace = 20,
        [GuiName("Unused Tone Error Metrics")]
        UnusedToneErrorMetrics = 21,
        [GuiName("No Data")]
        NoData = 22,
    }

    public enum VecConstlnEnum 
    {
        [Keysight.Ccl.Api.UI.ScpiName("VC"), EnumGuiName(UIUsage.All, "VectorAndConstellation")]
        VECANDCONSTLN,   
        [Keysight.Ccl.Api.UI.ScpiName("VECTor"), EnumGuiName(UIUsage.All, "VecConstlnVector")]
        VECTOR,          
        [Keysight.Ccl.Api.UI.ScpiName("CONStln"), EnumGuiName(UIUsage.All, "VecConstlnConstellation")]
        CONSTLN            
    }

    /// <summary>
    /// Enumeration list of marker trace
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>
        /// Values are explicit and not in declaration order. The used values are 1 to 9 and 11 to
        /// 15, while 0 and 10 are unused. Enum.GetValues sorts by value, so it yields Polar,
        /// EVMVsChip, MagError, PhaseError, EvmVsSymbol, EvmVsCarrier, PreFreqErr, IQGain, IQQuad,
        /// Trace1 to Trace4 and then UnusedToneError.
        /// </summary>
        [ScpiName("POLar")]
        [GuiName("I/Q Polar")]
        [EnumGuiName(UIUsage.All, "IqMeasuredPolar")]
        Polar = 1,
        /// <summary>
        /// This GuiName text contains a \n line break, as do the labels of IQGain and IQQuad, which
        /// splits each label over two lines.
        /// </summary>
        [ScpiName("PFERror")]
        [GuiName("Preamble\nFreq Error")]
        [EnumGuiName(UIUsage.All, "PreambleFreError")]
        PreFreqErr = 7,
        [ScpiName("UTERror")]
        [GuiName("Unused Tone Error")]
        [EnumGuiName(UIUsage.All, "UnusedToneError")]
        UnusedToneError = 15,
        [ScpiName("EVM")]
        [GuiName("EVM vs. Chip")]
        [EnumGuiName(UIUsage.All, "EvmVsChip")]
        EVMVsChip = 2,
        [ScpiName("EVMS")]
        [GuiName("EVM vs. Symbol")]
        [EnumGuiName(UIUsage.All, "EvmVsSymbol")]
        EvmVsSymbol = 5,
        [ScpiName("EVMC")]
        [GuiName("EVM vs. Carrier")]
        [EnumGuiName(UIUsage.All, "EvmVsCarrier")]
        EvmVsCarrier = 6,
        [ScpiName("IQGain")]
        [GuiName("IQ Gain \nvs. Carrier")]
        [EnumGuiName(UIUsage.All, "IqGainImbalance")]
        IQGain = 8,
        [ScpiName("IQQuad")]
        [GuiName("IQ Quad Skew \nvs. Carrier")]
        [EnumGuiName(UIUsage.All, "IqQuadratureSkew")]
        IQQuad = 9,
        [ScpiName("MERRor")]
        [GuiName("Mag Error")]
        [EnumGuiName(UIUsage.All, "MagError")]
        MagError = 3,
        [ScpiName("PERRor")]
        [GuiName("Phase Error")]
        [EnumGuiName(UIUsage.All, "PhaseError")]
        PhaseError = 4,
        /// <summary>
        /// The four trace members take the values 11 to 14 and, unlike the traces above, carry no
        /// EnumGuiName.
        /// </summary>
        [ScpiName("TRACe1")]
        [GuiName("Trace 1")]
        Trace1 = 11,
        [ScpiName("TRACe2")]
        [GuiName("Trace 2")]
        Trace2 = 12,
        [ScpiName("TRACe3")]
        [GuiName("Trace 3")]
        Trace3 = 13,
        [ScpiName("TRACe4")]
        [GuiName("Trace 4")]
        Trace4 = 14,
    }

    public enum OFDMEvmCCDF
    {
        [ScpiName("DATA")]
        Data = 0,
        [ScpiName("OFDM")]
        OFDM,
        [ScpiName("SIGNAL")]
        Signal,
        [ScpiName("PREAMBLE")]
        Preamble,
    };

    /// <summary>
    /// Enumeration list of reference filter type
    /// </summary>
    public enum RefFilterType
    {
        /// <summary>
        /// GAUSSIAN is pinned to 0 and so is the default. Later members count on from it.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("GAUSsian"), GuiName("Gaussian")]
        GAUSSIAN = 0,
        [Keysight.Ccl.Api.UI.ScpiName("RECTangle"), GuiName("Rect")]
        RECTANGLE,
        [Keysight.Ccl.Api.UI.ScpiName("RC"), GuiName("Raised Cosine")]
        RAISED_COS,
    }

    public enum MimoMatrixType
    {
        DirectMap,
        Fourier,
        AutoDetect,
        User,
    }

    public enum MimoVsaDataType
    {
        VSAcompatible,
        Binary,
    }

    public enum Ofdm11nStd
    {
        /// <summary>
        /// Values follow declaration order, from Std80211a at 0 through Std80211ax160 at 15, with
        /// Unknown at 16.
        /// </summary>
        [GuiName("20 MHz Non-HT")]
        Std80211a,
        [GuiName("20 MHz HT-greenfield")]
        Std80211n20GF,
        [GuiName("20 MHz HT-mixed")]
        Std80211n20MM,
        [GuiName("40 MHz HT-greenfield")]
        Std80211n40GF,
        [GuiName("40 MHz HT-mixed")]
        Std80211n40MM,
        [GuiName("40 MHz Non-HT Duplicate")]
        Std80211n40DL,
        [GuiName("11ac 20 MHz")]
        Std80211ac20,
        [GuiName("11ac 40 MHz")]
        Std80211ac40,
        [GuiName("11ac 80 MHz")]
        Std80211ac80,
        [GuiName("11ac 160 MHz")]
        Std80211ac160,
        [GuiName("11ac 80 MHz Duplicate")]
        Std80211ac80DL,  // Duplicate only
        [GuiName("11ac 160 MHz Duplicate")]
        Std80211ac160DL,
        [GuiName("11ax 20 MHz")]
        Std80211ax20,
        [GuiName("11ax 40 MHz")]
        Std80211ax40,
        [GuiName("11ax 80 MHz")]
        Std80211ax80,
        [GuiName("11ax 160 MHz")]
        Std80211ax160,

        [GuiName("Unknown")]
        Unknown,
        /// <summary>
        /// Std80211n20DL comes after Unknown, with the value 17 and no GuiName. Any numeric
        /// comparison therefore places it above Unknown, and moving it earlier would renumber
        /// Unknown.
        /// </summary>
        Std80211n20DL,
    };

    public enum PilotTrackMode
    {
        /// <summary>
        /// Values are pinned, with PostEQ at 0 and PreEQ at 1. PostEQ is therefore the default, and
        /// reordering the members keeps their numbers.
        /// </summary>
        [ScpiName("POSTeq")]
        [GuiName("Post EQ")]
        PostEQ = 0,
        [ScpiName("PREeq")]
        [GuiName("Pre EQ")]
        PreEQ = 1,
    };

    public enum Ofdm11ahStd
    {
        /// <summary>
        /// StdModeShort and StdModeShortDup share the label Short Format, and StdModeLong and
        /// StdModeLongDup share Long Format. A lookup from label text back to a member therefore
        /// cannot tell each pair apart.
        /// </summary>
        [GuiName("Short Format")]
        StdModeShort,
        [GuiName("Short Format")]
        StdModeShortDup,  // Duplicate only
        [GuiName("Long Format")]
        StdModeLong,
        [GuiName("Long Format")]
        StdModeLongDup,
        [GuiName("1 MHz Format")]
        StdModeS1G1MDup,

        [GuiName("Unknown")]
        StdModeUnknown
    };

    public enum LimitModulation
    {
        /// <summary>
        /// There are sixteen members, valued 0 to 15, and each label pairs a modulation with a code
        /// rate. The four DCM members take the values 12 to 15.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("BPSK 1/2")]
        BPSK_1_2,
        [Keysight.Ccl.Api.UI.GuiName("QPSK 1/2")]
        QPSK_1_2,
        [Keysight.Ccl.Api.UI.GuiName("QPSK 3/4")]
        QPSK_3_4,
        [Keysight.Ccl.Api.UI.GuiName("16QAM 1/2")]
        QAM16_1_2,
        [Keysight.Ccl.Api.UI.GuiName("16QAM 3/4")]
        QAM16_3_4,
        [Keysight.Ccl.Api.UI.GuiName("64QAM 2/3")]
        QAM64_2_3,
        [Keysight.Ccl.Api.UI.GuiName("64QAM 3/4")]
        QAM64_3_4,
        [Keysight.Ccl.Api.UI.GuiName("64QAM 5/6")]
        QAM64_5_6,
        [Keysight.Ccl.Api.UI.GuiName("256QAM 3/4")]
        QAM256_3_4,
        [Keysight.Ccl.Api.UI.GuiName("256QAM 5/6")]
        QAM256_5_6,
        [Keysight.Ccl.Api.UI.GuiName("1024QAM 3/4")]
        QAM1024_3_4,
        [Keysight.Ccl.Api.UI.GuiName("1024QAM 5/6")]
        QAM1024_5_6,
        [Keysight.Ccl.Api.UI.GuiName("DCM BPSK 1/2")]
        DCM_BPSK_1_2,
        [Keysight.Ccl.Api.UI.GuiName("DCM QPSK 1/2")]
        DCM_QPSK_1_2,
        [Keysight.Ccl.Api.UI.GuiName("DCM 16QAM 1/2")]
        DCM_QAM16_1_2,
        [Keysight.Ccl.Api.UI.GuiName("DCM 16QAM 3/4")]
        DCM_QAM16_3_4
    }

    public enum LimitTestResult
    {
        /// <summary>
        /// Fail is pinned to 0, so a default or uninitialised LimitTestResult reads as Fail, not
        /// NoTest.
        /// </summary>
        Fail = 0,
        Pass = 1,
        NoTest = 2
    }

    public enum TestRangeType
    {
        // 11ah test range
        [Keysight.Ccl.Api.UI.ScpiName("ALL"), GuiName("All")]
        ALL,
        [Keysight.Ccl.Api.UI.ScpiName("NONE"), GuiName("None")]
        NONE,
        /// <summary>
        /// LEFT and RIGHT take the values 2 and 3, after ALL at 0 and NONE at 1.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("LEFT"), GuiName("Left Agilned")]
        LEFT,   // 11ax LHS assigned range
        [Keysight.Ccl.Api.UI.ScpiName("RIGHt"), GuiName("Right Aligned")]
        RIGHT,  // 11ax RHS assigned range
    }
}
