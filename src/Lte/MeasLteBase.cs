using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// QAM256 is 20, not 4, so the numeric values are not contiguous. Code that steps or
    /// range-checks by value (for example "QPSK..QAM256") would take in undefined numbers. No
    /// member is 0, so default(LteModFmt) is not a named value.
    /// </summary>
    public enum LteModFmt
    {
        /// <summary>
        /// QPSK
        /// </summary>
        [ScpiName("QPSK")]
        [GuiName("QPSK")]
        QPSK = 1,

        /// <summary>
        /// 16QAM
        /// </summary>
        [ScpiName("QAM16")]
        [GuiName("16QAM")]
        QAM16 = 2,

        /// <summary>
        /// 64QAM
        /// </summary>
        [ScpiName("QAM64")]
        [GuiName("64QAM")]
        QAM64 = 3,

        /// <summary>
        /// 256QAM
        /// </summary>
        [ScpiName("QAM256")]
        [GuiName("256QAM")]
        QAM256 = 20,
    }

    /// <summary>
    /// Values are ordinal positions (1 to 4), not the N count; N4 is 3 and N6 is 4.
    /// </summary>
    public enum LteNprs
    {
        /// <summary>
        /// N1
        /// </summary>
        [ScpiName("N1")]
        [GuiName("N1")]
        N1 = 1,

        /// <summary>
        /// N2
        /// </summary>
        [ScpiName("N2")]
        [GuiName("N2")]
        N2 = 2,

        /// <summary>
        /// N4
        /// </summary>
        [ScpiName("N4")]
        [GuiName("N4")]
        N4 = 3,

        /// <summary>
        /// N6
        /// </summary>
        [ScpiName("N6")]
        [GuiName("N6")]
        N6 = 4,
    }

    /// <summary>
    /// The underlying number is not the port count: Four is 3. Take the port count from the member
    /// or its names, never from a cast to int.
    /// </summary>
    public enum LteNumTxAntenna
    {
        /// <summary>
        /// One Port
        /// </summary>
        [ScpiName("ANT1")]
        [GuiName("1 Port")]
        One = 1,

        /// <summary>
        /// Two Port
        /// </summary>
        [ScpiName("ANT2")]
        [GuiName("2 Ports")]
        Two = 2,

        /// <summary>
        /// Four Port
        /// </summary>
        [ScpiName("ANT4")]
        [GuiName("4 Ports")]
        Four = 3,
    }

    public enum LteOcc
    {
        /// <summary>
        /// [+1 +1]
        /// </summary>
        [ScpiName("P1P1")]
        [GuiName("[+1 +1]")]
        OCCPlus1Plus1 = 1,

        /// <summary>
        /// [-1 -1]
        /// </summary>
        [ScpiName("P1M1")]
        [GuiName("[-1 -1]")]
        OCCPlus1Minus1 = 2,
    }

    /// <summary>
    /// Values are the index plus one; Index0 is 1, so default(LteOsIndexType) is unnamed.
    /// </summary>
    public enum LteOsIndexType
    {
        /// <summary>
        /// Index0
        /// </summary>
        [ScpiName("INDex0")]
        [GuiName("Index0")]
        Index0 = 1,

        /// <summary>
        /// Index1
        /// </summary>
        [ScpiName("INDex1")]
        [GuiName("Index1")]
        Index1 = 2,

        /// <summary>
        /// Index2
        /// </summary>
        [ScpiName("INDex2")]
        [GuiName("Index2")]
        Index2 = 3,
    }

    /// <summary>
    /// Values rise in member order from None = 1. No member is 0, so default(T) is unnamed; the
    /// same holds for the other decode-type enums.
    /// </summary>
    public enum LtePBCHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 2,

        /// <summary>
        /// Deratematched
        /// </summary>
        [ScpiName("DRMatched")]
        [EnumGuiName("Deratematched")]
        Deratematched = 3,

        /// <summary>
        /// Decoded
        /// </summary>
        [ScpiName("DECoded")]
        [EnumGuiName("Decoded")]
        Decoded = 4,
    }

    public enum LtePCFICHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 2,

        /// <summary>
        /// Decoded
        /// </summary>
        [ScpiName("DECoded")]
        [EnumGuiName("Decoded")]
        Decoded = 3,
    }

    public enum LtePDCCHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Demapped
        /// </summary>
        [ScpiName("DEMapped")]
        [EnumGuiName("Demapped")]
        Demapped = 2,

        /// <summary>
        /// Deinterleaved
        /// </summary>
        [ScpiName("DINTerleaved")]
        [EnumGuiName("Deinterleaved")]
        Deinterleaved = 3,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 4,

        /// <summary>
        /// Deratematched
        /// </summary>
        [ScpiName("DRMatched")]
        [EnumGuiName("Deratematched")]
        Deratematched = 5,

        /// <summary>
        /// Decoded
        /// </summary>
        [ScpiName("DECoded")]
        [EnumGuiName("Decoded")]
        Decoded = 6,
    }

    /// <summary>
    /// DecodedCB and DecodedTB each carry a display name per UIUsage (a two-line form and a default
    /// form), so the shown text depends on the usage context; the other members have a single name.
    /// </summary>
    public enum LtePDSCHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 2,

        /// <summary>
        /// Deratematched
        /// </summary>
        [ScpiName("DRMatched")]
        [EnumGuiName("Deratematched")]
        Deratematched = 3,

        /// <summary>
        /// DecodedCB
        /// </summary>
        [ScpiName("DCBLock")]
        [EnumGuiName(UIUsage.Lte5gDl2Line, "DecodedCB2Line", UIUsage.DefLte, "DecodedCB")]
        DecodedCB = 4,

        /// <summary>
        /// DecodedTB
        /// </summary>
        [ScpiName("DTBLock")]
        [EnumGuiName(UIUsage.Lte5gDl2Line, "DecodedTB2Line", UIUsage.DefLte, "DecodedTB")]
        DecodedTB = 5,
    }

    public enum LtePUCCHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 2,

        /// <summary>
        /// Decoded
        /// </summary>
        [ScpiName("DECoded")]
        [EnumGuiName("Decoded")]
        Decoded = 3,
    }

    /// <summary>
    /// Same values and per-usage names as LtePDSCHDecodeType. Keep the two enums aligned if either
    /// changes.
    /// </summary>
    public enum LtePUSCHDecodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 1,

        /// <summary>
        /// Descrambled
        /// </summary>
        [ScpiName("DESCrambled")]
        [EnumGuiName("Descrambled")]
        Descrambled = 2,

        /// <summary>
        /// Deratematched
        /// </summary>
        [ScpiName("DRMatched")]
        [EnumGuiName("Deratematched")]
        Deratematched = 3,

        /// <summary>
        /// DecodedCB
        /// </summary>
        [ScpiName("DCBLock")]
        [EnumGuiName(UIUsage.Lte5gDl2Line, "DecodedCB2Line", UIUsage.DefLte, "DecodedCB")]
        DecodedCB = 4,

        /// <summary>
        /// DecodedTB
        /// </summary>
        [ScpiName("DTBLock")]
        [EnumGuiName(UIUsage.Lte5gDl2Line, "DecodedTB2Line", UIUsage.DefLte, "DecodedTB")]
        DecodedTB = 5,
    }

    /// <summary>
    /// Only command-language names are given, with no display names. By the member summaries, Type
    /// 1 field values 0 to 5 map to enum values 2 to 7, so field value = enum value - 2; the Type 2
    /// members (8, 9) carry no fixed field value.
    /// </summary>
    public enum LtePUSCHFreqHopping
    {
        /// <summary>
        /// Off
        /// </summary>
        [ScpiName("OFF")]
        PUSCHFreqHoppingOff = 1,

        /// <summary>
        /// Type 1 with hopping bits field value 0
        /// </summary>
        [ScpiName("T1ISF00")]
        PUSCHFreqHoppingOffType1InterSF00 = 2,

        /// <summary>
        /// Type 1 with hopping bits field value 1
        /// </summary>
        [ScpiName("T1IISF00")]
        PUSCHFreqHoppingOffType1IntraInterSF00 = 3,

        /// <summary>
        /// Type 1 with hopping bits field value 2
        /// </summary>
        [ScpiName("T1ISF01")]
        PUSCHFreqHoppingOffType1InterSF01 = 4,

        /// <summary>
        /// Type 1 with hopping bits field value 3(Intra/Inter SF)
        /// </summary>
        [ScpiName("T1IISF01")]
        PUSCHFreqHoppingOffType1IntraInterSF01 = 5,

        /// <summary>
        /// Type 1 with hopping bits field value 4
        /// </summary>
        [ScpiName("T1ISF10")]
        PUSCHFreqHoppingOffType1InterSF10 = 6,

        /// <summary>
        /// Type 1 with hopping bits field value 5(Intra/Inter SF)
        /// </summary>
        [ScpiName("T1IISF10")]
        PUSCHFreqHoppingOffType1IntraInterSF10 = 7,

        /// <summary>
        /// Type 2 with calculated hopping bits field value
        /// </summary>
        [ScpiName("T2ISF")]
        PUSCHFreqHoppingOffType2InterSF = 8,

        /// <summary>
        /// Type 2 with calculated hopping bits field (Intra/Inter SF)
        /// </summary>
        [ScpiName("T2IISF")]
        PUSCHFreqHoppingOffType2IntraInterSF = 9,
    }
    
    public enum LtePdschCellSpecificRatio
    {
        /// <summary>
        /// RhoB/RhoA = 1
        /// </summary>
        [ScpiName("R1")]
        [GuiName("ρB / ρA = 1")]
        One = 1,

        /// <summary>
        /// RhoB/RhoA = 4/5
        /// </summary>
        [ScpiName("PB0")]
        [GuiName("PB = 0")]
        PB0 = 2,

        /// <summary>
        /// RhoB/RhoA = 3/5
        /// </summary>
        [ScpiName("PB1")]
        [GuiName("PB = 1")]
        PB1 = 3,

        /// <summary>
        /// RhoB/RhoA = 2/5
        /// </summary>
        [ScpiName("PB2")]
        [GuiName("PB = 2")]
        PB2 = 4,

        /// <summary>
        /// RhoB/RhoA = 1/5
        /// </summary>
        [ScpiName("PB3")]
        [GuiName("PB = 3")]
        PB3 = 5,
    }

    /// <summary>
    /// AutoDetect is 0, so an uninitialised field or default(LtePhichAlloc) means auto-detect
    /// rather than an Ng ratio.
    /// </summary>
    public enum LtePhichAlloc
    {
        /// <summary>
        /// AutoDetect
        /// </summary>
        [ScpiName("ADETect")]
        [EnumGuiName("AutoDetect")]
        AutoDetect = 0,

        /// <summary>
        /// 1/6
        /// </summary>
        [ScpiName("R1BY6")]
        [GuiName("Ng 1/6")]
        Type1by6 = 1,

        /// <summary>
        /// 1/2
        /// </summary>
        [ScpiName("R1BY2")]
        [GuiName("Ng 1/2")]
        Type1by2 = 2,

        /// <summary>
        /// 1
        /// </summary>
        [ScpiName("R1")]
        [GuiName("Ng 1")]
        Type1 = 3,

        /// <summary>
        /// 2
        /// </summary>
        [ScpiName("R2")]
        [GuiName("Ng 2")]
        Type2 = 4,
    }

    /// <summary>
    /// AutoDetect is 0, so default(LtePhichDuration) is auto-detect. Normal uses a resource-keyed
    /// display name, while Extended uses a literal one.
    /// </summary>
    public enum LtePhichDuration
    {
        /// <summary>
        /// AutoDetect
        /// </summary>
        [ScpiName("ADETect")]
        [EnumGuiName("AutoDetect")]
        AutoDetect = 0,

        /// <summary>
        /// Normal
        /// </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("CommonNormal")]
        Normal = 1,

        /// <summary>
        /// Extended
        /// </summary>
        [ScpiName("EXTended")]
        [GuiName("Extended")]
        Extended = 2,
    }

    /// <summary>
    /// Standard is 0 and is therefore the default(T) value.
    /// </summary>
    public enum LtePhichMiDef
    {
        /// <summary>
        /// Standard
        /// </summary>
        [ScpiName("STD")]
        [EnumGuiName("CommonStandard")]
        Standard = 0,

        /// <summary>
        /// E-TM
        /// </summary>
        [ScpiName("ETM")]
        [GuiName("E-TM")]
        ETM = 1,
    }

    /// <summary>
    /// Each explicit option's value is its sync-type OS number plus two (S0 is 2, S2 is 4); Auto
    /// takes 1. This offset differs from LteOsIndexType, where Index0 is 1.
    /// </summary>
    public enum LtePilotOSType
    {
        /// <summary>
        /// Auto
        /// </summary>
        [ScpiName("AUTO")]
        [EnumGuiName("CommonAuto")]
        Auto = 1,

        /// <summary>
        /// Sync Type OS = 0
        /// </summary>
        [ScpiName("S0")]
        S0 = 2,

        /// <summary>
        /// Sync Type OS = 1
        /// </summary>
        [ScpiName("S1")]
        S1 = 3,

        /// <summary>
        /// Sync Type OS = 2
        /// </summary>
        [ScpiName("S2")]
        S2 = 4,
    }

    /// <summary>
    /// Custom is 4, leaving 2 and 3 unused; keep the value as is rather than renumbering.
    /// </summary>
    public enum LtePilotPRSType
    {
        /// <summary>
        /// GPP
        /// </summary>
        [ScpiName("GPP")]
        [EnumGuiName("ThreeGpp")]
        Gpp = 1,

        /// <summary>
        /// Custom
        /// </summary>
        [ScpiName("CUSTom")]
        [EnumGuiName("Custom")]
        Custom = 4,
    }

    /// <summary>
    /// Members have command-language names but no display names.
    /// </summary>
    public enum LtePrachCyclicShiftSet
    {
        /// <summary>
        /// Unrestrict - High-Speed Flag is set to 0
        /// </summary>
        [ScpiName("UNRestricted")]
        Unrestrict = 1,

        /// <summary>
        /// Restrict -High-Speed Flag is set to 1
        /// </summary>
        [ScpiName("RESTricted")]
        Restrict = 2,
    }
    
    /// <summary>
    /// Has only display names and no command-language names, so it cannot be parsed from or written
    /// to the command language through ScpiName. InterSubframe is 0 and is the default.
    /// </summary>
    public enum LtePuschFreqHopMode
    {
        /// <summary>
        /// Inter-Subframe
        /// </summary>
        [GuiName("Inter-SF")]
        InterSubframe = 0,

        /// <summary>
        /// Intra Inter-Subframe
        /// </summary>
        [GuiName("Intra/Inter-SF")]
        IntraInterSubframe = 1,
    }

    /// <summary>
    /// Display names only, with no ScpiName. Off is 0, so default(LtePuschFreqHopType) is Off.
    /// </summary>
    public enum LtePuschFreqHopType
    {
        /// <summary>
        /// Off
        /// </summary>
        [EnumGuiName("CommonOff")]
        Off = 0,

        /// <summary>
        /// Type 1, '+1/4'
        /// </summary>
        [GuiName("Type 1, +1/4")]
        Type1PosQuarter = 1,

        /// <summary>
        /// Type 1, '-1/4'
        /// </summary>
        [GuiName("Type 1, -1/4")]
        Type1NegQuarter = 2,

        /// <summary>
        /// Type 1, '+1/2'
        /// </summary>
        [GuiName("Type 1, +1/2")]
        Type1PosHalf = 3,

        /// <summary>
        /// Type 2
        /// </summary>
        [GuiName("Type 2")]
        Type2 = 4,
    }
    /// <summary>
    /// Symbol Time Adjust
    /// </summary>
    public enum LteSymbolTimeAdj
    {
        /// <summary>
        /// Max [Win Start:Win End]
        /// </summary>
        [ScpiName("MAX")]
        [EnumGuiName("SymbolTimeAdjustMax")]
        MaxWinStartEnd = 1,

        /// <summary>
        /// Min [Win Start:Win End]
        /// </summary>
        [ScpiName("MIN")]
        [EnumGuiName("SymbolTimeAdjustMin")]
        MinWinStartEnd = 2,

        /// <summary>
        /// Win Start [Win Start]
        /// </summary>
        [ScpiName("STARt")]
        [EnumGuiName("SymbolTimeAdjustStart")]
        WinStart = 3,

        /// <summary>
        /// Win End [Win End]
        /// </summary>
        [ScpiName("END")]
        [EnumGuiName("SymbolTimeAdjustEnd")]
        WinEnd = 4,

        /// <summary>
        /// Win Center [(Win End + Win Start)/2]
        /// </summary>
        [ScpiName("CENTer")]
        [EnumGuiName("SymbolTimeAdjustCenter")]
        WinCenter = 5,

        /// <summary>
        /// Percent FFT Size [(Win Start / FFT Size)*100)]
        /// </summary>
        [ScpiName("FFTSize")]
        [EnumGuiName("SymbolTimeAdjustFFT")]
        PercentFftSize = 6,
    }

    /// <summary>
    /// Each value is the port number plus one (port 0 is 1, port 3 is 4), and All is 5. No member
    /// is 0, so default(LteSyncSigAntennaPort) is unnamed.
    /// </summary>
    public enum LteSyncSigAntennaPort
    {
        /// <summary>
        /// Port 0
        /// </summary>
        [ScpiName("P0")]
        [EnumGuiName("Port0")]
        Zero = 1,

        /// <summary>
        /// Port 1
        /// </summary>
        [ScpiName("P1")]
        [EnumGuiName("Port1")]
        One = 2,

        /// <summary>
        /// Port 2
        /// </summary>
        [ScpiName("P2")]
        [EnumGuiName("Port2")]
        Two = 3,

        /// <summary>
        /// Port 3
        /// </summary>
        [ScpiName("P3")]
        [EnumGuiName("Port3")]
        Three = 4,

        /// <summary>
        /// All Ports
        /// </summary>
        [ScpiName("APORts")]
        [EnumGuiName("PortAll")]
        All = 5,
    }

    /// <summary>
    /// Display names (for example C-RS, S-RS) differ from the command names (RS, SRS); look members
    /// up by the matching attribute, not by a shared string.
    /// </summary>
    public enum LteSyncType
    {
        /// <summary>
        /// PSS
        /// </summary>
        [ScpiName("PSS")]
        [GuiName("P-SS")]
        PSS = 1,

        /// <summary>
        /// RS
        /// </summary>
        [ScpiName("RS")]
        [GuiName("C-RS")]
        RS = 2,

        /// <summary>
        /// PUCCH DMRS
        /// </summary>
        [ScpiName("PUCCh")]
        [GuiName("PUCCH DM-RS")]
        PUCCH = 3,

        /// <summary>
        /// SRS
        /// </summary>
        [ScpiName("SRS")]
        [GuiName("S-RS")]
        SRS = 4,

        /// <summary>
        /// PRACH
        /// </summary>
        [ScpiName("PRACh")]
        [GuiName("PRACH")]
        PRACH = 5,
    }

    public enum LteTddAckNackFeedbackModeType
    {
        /// <summary>
        /// BUNDling
        /// </summary>
        [ScpiName("BUNDling")]
        [GuiName("Bundling")]
        Bundling = 1,

        /// <summary>
        /// MULTiplexing
        /// </summary>
        [ScpiName("MULTiplexing")]
        [GuiName("Multiplexing")]
        Multiplexing = 2,
    }

    /// <summary>
    /// Bit-flag set of transmission modes. Each mode owns one power-of-two bit, so modes combine
    /// with | and are tested with &amp;; a new mode must take the next free bit (512) or it will
    /// collide with an existing one.
    /// </summary>
    [Flags]
    public enum LteTransmissionMode
    {
        /// <summary>
        /// Zero is the empty set. HasFlag(LTETransmissionModeNone) is true for every value, so test
        /// for "no modes" with == instead.
        /// </summary>
        LTETransmissionModeNone = 0,
        LTETransmissionMode1 = 1,    // Single Antenna Port; Port 0
        LTETransmissionMode2 = 2,    // Transmit Diversity
        LTETransmissionMode3 = 4,
        LTETransmissionMode4 = 8,
        LTETransmissionMode5 = 16,
        LTETransmissionMode6 = 32,
        LTETransmissionMode7 = 64,    // Single Antenna Port; Port 5
        LTETransmissionMode8 = 128,    // Dual-layer transmission; Port 7 and 8
        LTETransmissionMode9 = 256,    // Up to 8-layer transmission; Port 7-14
        /// <summary>
        /// Modes 1, 2, 3, 4, 6 and 7; modes 5, 8 and 9 are left out. Numerically 1+2+4+8+32+64 =
        /// 111.
        /// </summary>
        LTETransmissionModeDef = LTETransmissionMode1 | LTETransmissionMode2 | LTETransmissionMode3 | LTETransmissionMode4 | LTETransmissionMode6 | LTETransmissionMode7,
        /// <summary>
        /// All nine mode bits: 111 + 16 + 128 + 256 = 511. Adding a mode without adding it here
        /// leaves it outside the maximum set.
        /// </summary>
        LTETransmissionModeMax = LTETransmissionModeDef | LTETransmissionMode5 | LTETransmissionMode8 | LTETransmissionMode9,
    }

    public enum LteULEqTrainingMode
    {
        /// <summary>
        /// ZeroForcing
        /// </summary>
        [ScpiName("ZFORcing")]
        [EnumGuiName("ZeroForcing")]
        ZeroForcing = 1,

        /// <summary>
        /// LeastSquares
        /// </summary>
        [ScpiName("LSQuares")]
        [EnumGuiName("LeastSquares")]
        LeastSquares = 2,
    }

    /// <summary>
    /// Same plus-one offset as LteSyncSigAntennaPort: port 5 is 6, port 7 is 8, port 8 is 9. Values
    /// 7 and below 6 are unused.
    /// </summary>
    public enum LteUersAntennaPort
    {
        /// <summary>
        /// Port 5
        /// </summary>
        [ScpiName("P5")]
        [EnumGuiName("Port5")]
        Five = 6,

        /// <summary>
        /// Port 7
        /// </summary>
        [ScpiName("P7")]
        [EnumGuiName("Port7")]
        Seven = 8,

        /// <summary>
        /// Port 8
        /// </summary>
        [ScpiName("P8")]
        [EnumGuiName("Port8")]
        Eight = 9
    }

    /// <summary>
    /// PerSubCarrier is 0 and is the default(T) value.
    /// </summary>
    public enum LteUersWeightsDisplayModeType
    {
        /// <summary>
        /// Per Subcarrier
        /// </summary>
        [ScpiName("PSUBcarrier")]
        [GuiName("Per Subcarrier")]
        PerSubCarrier = 0,
        /// <summary>
        /// Per RB
        /// </summary>
        [ScpiName("PRB")]
        [GuiName("Per RB")]
        PerRB = 1,

        /// <summary>
        /// Per User
        /// </summary>
        [ScpiName("PUSer")]
        [GuiName("Per User")]
        PerUser = 2,
    }

    /// <summary>
    /// Values 1, 2 and 4 look like bits, but the enum is not marked [Flags], and 3 or other
    /// combinations are not defined members. The members have no display names.
    /// </summary>
    public enum LteUserPrecodingType
    {
        /// <summary>
        /// Off
        /// </summary>
        [ScpiName("OFF")]
        Off = 1,

        /// <summary>
        /// Tx Diversity
        /// </summary>
        [ScpiName("TXDiversity")]
        TxDiversity = 2,

        /// <summary>
        /// Spatial Multiplexing
        /// </summary>
        [ScpiName("SMULtiplex")]
        SpatialMultiplexing = 4,
    }

    /// <summary>
    /// NORMAL is 0, so default(MeasMethodType) is the normal method.
    /// </summary>
    public enum MeasMethodType
    {
        /// <summary>
        /// Normal
        /// </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("CommonNormal")]
        NORMAL = 0,

        /// <summary>
        /// Fast
        /// </summary>
        [ScpiName("FAST")]
        [EnumGuiName("Fast")]
        FAST = 1
    }

    /// <summary>
    /// Value 2 is unused (Off is 1, GPPMimo is 3). Members have no summaries, only command-language
    /// and display names.
    /// </summary>
    public enum NBIoTMIMODecoding
    {
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        Off = 1,
        [ScpiName("GPPMimo")]
        [EnumGuiName("ThreeGppMimo")]
        GPPMimo = 3,
    }

    /// <summary>
    /// AllZero's display text is plural ("All Zeros") while its command name is "ZERO".
    /// </summary>
    public enum PdschIQReferenceGenerationMode
    {
        /// <summary>
        /// Demod
        /// </summary>
        [ScpiName("DEMod")]
        [GuiName("Demod")]
        Demod = 1,

        /// <summary>
        /// Decode
        /// </summary>
        [ScpiName("DECode")]
        [GuiName("Decode")]
        Decode = 2,

        /// <summary>
        /// All Zero
        /// </summary>
        [ScpiName("ZERO")]
        [GuiName("All Zeros")]
        AllZero = 3
    }

    /// <summary>
    /// Subframe type on UI
    /// </summary>
    public enum SubframeType
    {
        /// <summary>
        /// Downlink subframe 
        /// </summary>
        D = 0,

        /// <summary>
        /// Special subframe 
        /// </summary>
        S = 1,

        /// <summary>
        /// Up link subframe
        /// </summary>
        U = 2,
    }
}
